/*
 * Pauses and resumes the scene from a UI handler. Each call flips isStartToLower on the
 * HandController's animatorControll, then sets Time.timeScale, the label text and the interactable
 * flag of every child button under "ALL" to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetStop : MonoBehaviour
{
    animatorControll animator;
    public Text PressStopText;
    private int max;
    private GameObject AllGesture;
    // Start is called before the first frame update
    void Start()
    {
        animator = GameObject.Find("HandController").GetComponent<animatorControll>();
       AllGesture = GameObject.Find("ALL");
       // The child count is cached once, so children added under "ALL" after Start are not reached
       // by the loops.
       max = AllGesture.transform.childCount;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PressStopUpToDown(string any)
    {
        animator.isStartToLower = !animator.isStartToLower;
        //添加允许设置按钮是否可交互
        if(animator.isStartToLower == true)
        {
            Time.timeScale = 1;
            PressStopText.text = "暂停";
            for(int i = 0; i < max; i ++)
            {
                Button button = AllGesture.transform.GetChild(i).GetComponent<Button>();
                button.interactable = true;
            }
        }
        else
        {
            // With timeScale 0, Time.deltaTime reads 0, so timers built on it, as in the hand
            // scripts, stop advancing while Update keeps running.
            Time.timeScale = 0;
            PressStopText.text = "开始";
            for(int i = 0; i < max; i ++)
            {
                Button button = AllGesture.transform.GetChild(i).GetComponent<Button>();
                button.interactable = false;
            }
        }
    }
}
