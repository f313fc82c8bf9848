// The host's setup of the scene "CatchApple 3": the objects that the apple scripts look up, as the scene holds them.
using UnityEngine;
using UnityEngine.UI;

public static class AppleScene
{
    public static void Build()
    {
        // Names here are looked up by the scripts and by Program, so renaming an object breaks
        // whichever of them finds it by name.
        GameObject canvas = new GameObject("Canvas");
        // Keep the child order: Program reads child 3, which is ResultPanel, to tell that a round
        // has ended. Inserting a panel ahead of it shifts that index.
        foreach (string panel in new[] { "StartPanel", "StartButton", "PlayPanel", "ResultPanel", "PlayTips" })
        {
            GameObject child = new GameObject(panel);
            child.transform.SetParent(canvas.transform);
            // Only StartPanel and StartButton begin active. The play, result and tips panels start
            // hidden, and Program runs frames until the result panel turns active.
            child.SetActive(panel == "StartPanel" || panel == "StartButton");
        }
        new GameObject("Main Camera").transform.position = new Vector3(300f, 5f, 260f);
        new GameObject("shining");
        GameObject apples = new GameObject("AppleAll");
        // With the rule noted below, the apples at 296 and 292 (both under 301) go to zhulouright
        // at x 288, and the apple at 306 goes to zhulouleft at x 312.
        foreach (float x in new[] { 296f, 306f, 292f })
        {
            GameObject apple = new GameObject("apple");
            apple.transform.SetParent(apples.transform);
            apple.transform.position = new Vector3(x, 6f, 280f);
        }

        // The name must stay WindAndContro, because Program sends StartButton and
        // RequestAppleGrade to this object through GameObject.Find.
        GameObject control = new GameObject("WindAndContro");
        CatchAppleControll catchApple = control.AddComponent<CatchAppleControll>();
        catchApple.Girl = new GameObject("Girl");
        catchApple.Girl.AddComponent<Animator>();
        catchApple.Girl.transform.position = new Vector3(300f, 0f, 277f);
        // Apples under x 301 fly to zhulouright, the rest to zhulouleft (chosen each frame): each basket lies on its apples' side.
        catchApple.zhulouleft = new GameObject("zhulouleft");
        catchApple.zhulouleft.transform.position = new Vector3(312f, 0f, 277f);
        catchApple.zhulouright = new GameObject("zhulouright");
        catchApple.zhulouright.transform.position = new Vector3(288f, 0f, 277f);
        catchApple.Tip = NewText("Tip");
        catchApple.TipOther = NewText("TipOther");
        // All three scripts share this object, so a message sent to WindAndContro reaches the
        // method of that name on each of them.
        CatchUIClick ui = control.AddComponent<CatchUIClick>();
        ui.GradeText = NewText("GradeText");
        ui.EndtimeText = NewText("EndtimeText");
        ui.EndGradeText = NewText("EndGradeText");
        ui.EndApplenum = NewText("EndApplenum");
        control.AddComponent<GetGradeRequest>();
    }

    /// <summary>
    /// Each text gets its own object with no parent, outside the canvas.
    /// </summary>
    static Text NewText(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }
}
