/*
 * Shows a random entry of failtext in _failtextobj each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using RGSK;

[System.Serializable]
public class dummyfailtext : MonoBehaviour 
{

    public Text _failtextobj;
    public string[] failtext;
    void OnEnable()
    {
        _failtextobj.text = failtext[Random.Range(0,failtext.Length)];

    }
    void Update()
    {

    }
}
