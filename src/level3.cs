using UnityEngine;
using UnityEngine.SceneManagement;
public class level3 : MonoBehaviour
{
    //关卡index
    public int SceneIndex;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    //站立时
    void OnMouseDown()
    {

    }
    //抬起时
    void OnMouseUp()
    {
        // Loads by build index, so SceneIndex must match the scene order in the build settings.
        SceneManager.LoadSceneAsync(SceneIndex);
    }
}
