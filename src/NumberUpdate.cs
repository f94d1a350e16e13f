/*
 * Names and labels each child once at start with consecutive numbers counting up from StartNumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberUpdate : MonoBehaviour {
    public int StartNumber;
    public string attachNumber;
    public string attachNumber2;

    void Start()
    {

        NumberChildren();
    }

    void Update()
    {
    }

    /// <summary>
    /// Numbers up to 9 get the attachNumber prefix and later numbers get attachNumber2. The first
    /// Text under the child then shows the name, centred, at size 18 in black. For example,
    /// StartNumber 8 with prefixes A and B gives A8, A9, B10. When attachNumber2 is null, numbers
    /// above 9 only rename the child and leave its label unchanged.
    /// </summary>
    void NumberChildren()
    {
        int childrenCount = this.transform.childCount;
        for (int i = 0; i < childrenCount; i++)
        {



                if (StartNumber <= 9)
                {
                    transform.GetChild(i).name = attachNumber + StartNumber.ToString();

                    transform.GetChild(i).GetComponentInChildren<Text>().text = transform.GetChild(i).name;
                    transform.GetChild(i).GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                    transform.GetChild(i).GetComponentInChildren<Text>().fontSize = 18;
                    transform.GetChild(i).GetComponentInChildren<Text>().color = Color.black;
                }

                else
                {
                    if (attachNumber2 != null)
                    {
                        transform.GetChild(i).name = attachNumber2 + StartNumber.ToString();

                        transform.GetChild(i).GetComponentInChildren<Text>().text = transform.GetChild(i).name;
                        transform.GetChild(i).GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                        transform.GetChild(i).GetComponentInChildren<Text>().fontSize = 18;
                       transform.GetChild(i).GetComponentInChildren<Text>().color = Color.black;
                }

                    else
                    {
                        transform.GetChild(i).name = StartNumber.ToString();
                    }
                }



                // StartNumber itself advances, so after the loop it is one past the last number
                // used.
                StartNumber = StartNumber + 1;
            }
            
          
        }
}
