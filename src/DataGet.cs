using UnityEngine;
using System.Collections;

/// <summary>
/// The bendSamples table is not read anywhere in this class.
/// </summary>
public class DataGet : MonoBehaviour {

    float time;
    int[] bendSamples = { 20, 31, 37, 43, 55, 58, 62, 65, 67, 70, 83, 93, 103, 109, 119, 126, 137, 142, 145, 148, 151, 156, 160, 165, 170, 172, 174, 179, 177, 174, 171, 168, 163, 158, 151, 141, 130, 116, 105, 94, 84, 73, 62, 51, 38, 21, 13, 30, 58, 83, 105, 126, 141, 148, 159, 164, 169, 172, 175, 172, 169, 163, 157, 146, 136, 119, 100, 84, 70, 59, 50, 45, 39, 32, 25, 21, 19, 14, 19, 16, 13, 31, 45, 34, 16, 13, 38, 52, 43, 25, 13, 31, 42, 58, 71, 84, 94, 100, 106, 114, 123, 130, 138, 145, 149, 152, 155, 158, 163, 166, 163, 161, 158};

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // A new coroutine is started every frame; each one logs and finishes on the next frame.
        StartCoroutine(Test());
        
	}

    IEnumerator Test() 
    {
        Debug.Log("TESTING");
        yield return 0.0001f;
    }
}
