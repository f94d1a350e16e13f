/*
 * Half a second after Start, shows the parent object's name in the Text component on this same
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class valueTxtUpdate : MonoBehaviour
{
    Text Number;
    // Start is called before the first frame update
    void Start()
    {
        Number = GetComponent<Text>();
        StartCoroutine("Txt");
    }
    IEnumerator Txt()
    {
        yield return new WaitForSeconds(0.5f);
        Number.text = transform.gameObject.name.ToString();
        // Needs a parent; on a root object transform.parent is null.
        Number.text = transform.parent.name.ToString();
    }
    void Update()
    {
       
    }
   

}
