/*
 * Shows a short message, red for errors and green otherwise, that rises from a start point and
 * then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PromptMessagePrefab : MonoBehaviour
{
    public Text thisText;
    Coroutine promptCoroutine;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ShowPromptMessage(string text,bool isError,Vector3 startPos)
    {
        thisText.text = text;
        if (isError)
        {
            thisText.color = Color.red;
        }
        else
        {
            thisText.color = Color.green;
        }
        gameObject.SetActive(true);
        StartCoroutine(ShowPrompt(startPos));
    }
    IEnumerator ShowPrompt(Vector3 startPos)
    {
        gameObject.SetActive(true);
        transform.position = startPos;
        float moveSpeed = 1f;
        // The target is one world unit above the start. MoveTowards lands exactly on it without
        // overshooting, and at speed 1 per second the rise takes about one second.
        Vector3 targetPosition= new Vector3(startPos.x, startPos.y+1, startPos.z);
        while (thisText.transform.position != targetPosition)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        Destroy(gameObject);
    }
}
