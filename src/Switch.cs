/*
 * Toggles the animation setting on each mouse release. It shows the matching icon and saves the
 * AnimSwitch flag as JSON to the same file the camera animation reads.
 */
using UnityEngine;
using LitJson;

public class Switch : MonoBehaviour {
    public GameObject OpenIcon;
    public GameObject CloseIcon;
    private bool isOpen = true;

    void Start()
    {
       ShowSwitch();
    }

    void Update()
    {

    }

    void OnMouseUp()
    {
        if (isOpen)
        {
            SetClose();
        }
        else
        {
            SetOpen();
        }
    }

    void ShowSwitch()
    {
        // At start the saved value is shown and written back; with no saved data the switch shows
        // open and saves true.
        string Data = FileUtils.LoadFile(Application.dataPath, "AnimatonSwitchFile");
        if(Data != null)
        {
            JsonData TempData = JsonMapper.ToObject(Data);
            isOpen = (bool)TempData["AnimSwitch"];
            if (isOpen)
            {
                SetOpen();
            }
            else
            {
                SetClose();
            }
        }
        else
        {
            SetOpen();
        }
      
    }

    void SetOpen()
    {
        OpenIcon.SetActive(true);
        CloseIcon.SetActive(false);
        // Each change rewrites the whole file with only this key.
        JsonData TempData = new JsonData();
        TempData["AnimSwitch"] = true;
        FileUtils.SaveFile(Application.dataPath, "AnimatonSwitchFile", TempData.ToJson());
        isOpen = true;
    }

    void SetClose()
    {
        OpenIcon.SetActive(false);
        CloseIcon.SetActive(true);
        JsonData TempData = new JsonData();
        TempData["AnimSwitch"] = false;
        FileUtils.SaveFile(Application.dataPath, "AnimatonSwitchFile", TempData.ToJson());
        isOpen = false;
    }
}
