using UnityEngine.UI;
using UnityEngine;

public class KeyCounter : MonoBehaviour
{
    
    private Text keys;
    /// <summary>
    /// Static, so every key shares one count and each redraws keyText every frame.
    /// </summary>
    public static int keyValue =0;

    // Start is called before the first frame update
    void Start()
    {
        keys = GameObject.Find("keyText").GetComponent<Text>();


        
    }

    // Update is called once per frame
    void Update()
    {
        keys.text = "Keys:" + keyValue;
    }


    void OnTriggerEnter2D (Collider2D other)
        {
           if(other.gameObject.tag == "Player")
           {
                keyValue++;
                transform.Translate(0, 0, 30);
                GetComponent<Collider2D>().enabled = false;
           }
        }

    
}
