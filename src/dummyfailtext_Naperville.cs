using UnityEngine;
using UnityEngine.UI;

public class dummyfailtext_Naperville : MonoBehaviour {

    public Text _failtextobj;
    public string[] failtext;

    void OnEnable()
    {
        // Random.Range with ints excludes its maximum, so each enable picks any one message from
        // failtext.
        _failtextobj.text = failtext[UnityEngine.Random.Range(0, failtext.Length)];
    }
	void Update ()
    {
		
	}
}
