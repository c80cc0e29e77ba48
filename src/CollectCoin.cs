using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts coins touched by this object and shows story text from "story" triggers in the dialogue
/// canvas.
/// </summary>
public class CollectCoin : MonoBehaviour
{
    public Text endText;
    public Text loreText;

    public string loreString;

    public Text replacedLoreText;
    public int newFontSize;
    private string newString;




    public Canvas Dialoguecanvas;
    public Vector2 lastDialogueArea;



    public float counter;

    // Start is called before the first frame update
    void Start()
    {
        counter = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        //Check for a match with the specified tag on any GameObject that collides with your GameObject
        if (other.CompareTag("coin"))
        {
            Debug.Log("test enter");
            Destroy(other.gameObject);
            counter++;

            StopAllCoroutines();
            StartCoroutine(countUp());

            // countUp writes its message before its first yield, so setting "End" afterwards
            // leaves "End" on screen. With timeScale 0 the scaled five-second wait never finishes.
            if (counter == 3)
            {
                endText.text = "End";
                Time.timeScale = 0;
            }
        }

        if (other.CompareTag("story"))
        {
            // Set the position and text of the canvas
            Dialoguecanvas.transform.position = other.transform.position;
            // The touched story object must carry a Text component. Its text goes to the first
            // Text under the canvas.
            loreString= other.GetComponent<Text>().text;

            Dialoguecanvas.GetComponentInChildren<Text>().text = loreString;
            Dialoguecanvas.GetComponentInChildren<Text>().fontSize = newFontSize;
        }
    }



    IEnumerator countUp()
    {
        endText.text = "You've collected " + counter + " out of 3 coins !";
        yield return new WaitForSeconds(5);
        endText.text = "";
    }


    }
