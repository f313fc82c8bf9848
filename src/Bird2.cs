/*
 * Works like the dragged slingshot bird, but it wires itself up at start and can also be launched
 * by an open hand read from the Android activity. Start finds the camera, both catapult posts and
 * the MakeNewBird component on XuanZhuanZX by name, attaches the spring to the right post, and
 * then holds the bird with the spring off. While makeNew.CanXuanZhuan is true, the hand is polled
 * every frame. A launch by hand, Space or mouse release clears that flag. Removal sets CanClone
 * back to true on that MakeNewBird.
 */
using UnityEngine;
using System;
public class Bird2 : MonoBehaviour
{
    //烟雾特效
    public GameObject smoke1;
    public GameObject smoke2;
    //v3.5 添加镜头移动
    public Camera MainCamera;
    public float maxStretch = 4f;

    public LineRenderer catapultLineLeft;
    public LineRenderer catapultLineRight;

    private SpringJoint2D spring;
    private Transform catapult;
    private Ray rayToMouse;
    private Ray leftCatapultToProjectile;
    private float maxStretchSqr;
    private float circleRadius;
    private bool clickedOn;
    private Vector2 prevVelocity;

    //控制小鸟是否能拉导
    private bool isReady;

    //判断小鸟飞出是否跟随视角
    private bool isFollow;

   //克隆体实例
    public GameObject Bird;

    //生成克隆体实例
    private MakeNewBird makeNew;
    //飞行特效
    public AudioClip FlySound;
    private string[] fingerAngle;
    private float displacement;
    private float FistHoldTime = 0;

    //烟雾计时器
    private int smokeIndex;
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        MainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        catapultLineLeft = GameObject.Find("CatapultLeft").GetComponent<LineRenderer>();
        catapultLineRight = GameObject.Find("CatapultRight").GetComponent<LineRenderer>();

        spring = GetComponent<SpringJoint2D>();
        // This must be set before initBird, which reads connectedBody to find the catapult.
        spring.connectedBody =  GameObject.Find("CatapultRight").GetComponent<Rigidbody2D>();

        initBird();

        makeNew = GameObject.Find("XuanZhuanZX").GetComponent<MakeNewBird>();
        // With the spring off and clickedOn true, the bird stays in place and no prevVelocity is
        // recorded until a launch.
        spring.enabled = false;
        clickedOn = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Space launches the same way as an open hand, for testing without the gesture, and only
        // while the gesture is still polled, so a launched bird is not launched again.
        if(Input.GetKeyDown(KeyCode.Space) && makeNew.CanXuanZhuan)
        {
            spring.enabled = true;
            GetComponent<Rigidbody2D>().isKinematic = false;
            clickedOn = false;
            makeNew.CanXuanZhuan = false;
            //延迟之后重设弹弓绳
            InvokeRepeating("ResetLineRender", 0f, 0.1f); //每0.1秒调用一次，1秒后取消
            Invoke("CancelResetLineRender", 1f);

            //当抬起小鸟时执行生成烟雾
            InvokeRepeating("DrawSmoke", 0f, 0.15f);
            GetComponent<AudioSource>().clip = FlySound;
            GetComponent<AudioSource>().Play();
        
            CameraControl.SceneScale = true;
        }
        if (makeNew.CanXuanZhuan)
        {
            CheckHand();
        }
        
        if (isReady)
        {
            //v3.6 
            if (spring != null)
            {
                if (!GetComponent<Rigidbody2D>().isKinematic)
                {
                    // This is the launch step after release. Once speed falls below the previous
                    // frame's, the joint is destroyed and the bird keeps its peak velocity;
                    // afterwards spring is null and the bands stop following.
                    if (prevVelocity.sqrMagnitude > GetComponent<Rigidbody2D>().velocity.sqrMagnitude)
                    {
                        Destroy(spring);
                        GetComponent<Rigidbody2D>().velocity = prevVelocity;
                    }
                }

                if (!clickedOn)
                {
                    prevVelocity = GetComponent<Rigidbody2D>().velocity;
                }

                LineRendererUpdate();
            }
        }
    }
    //检测展开手掌
    void CheckHand()
    {
        // Any exception, such as running off Android, a short array or text that is not a number,
        // is swallowed, and the bird keeps waiting for the next frame's check.
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject _context = jc.GetStatic<AndroidJavaObject>("currentActivity");

            // Each element is a number as text. Elements 1 to 4 are averaged and element 0 is not
            // used. Example: 120, 115, 105 and 110 average 112.5, which is above 110, so the bird
            // launches.
            fingerAngle = _context.Call<string[]>("getFingerArray");
            displacement = (float.Parse(fingerAngle[1]) + float.Parse(fingerAngle[2]) + float.Parse(fingerAngle[3]) + float.Parse(fingerAngle[4])) / 4f;
         
          
            if (displacement > 110)
            {
                //小鸟可以拉弓
                spring.enabled = true;
                GetComponent<Rigidbody2D>().isKinematic = false;
                clickedOn = false;
                makeNew.CanXuanZhuan = false;
                //延迟之后重设弹弓绳
                InvokeRepeating("ResetLineRender", 0f, 0.1f); //每0.1秒调用一次，1秒后取消
                Invoke("CancelResetLineRender", 1f);

                //当抬起小鸟时执行生成烟雾
                InvokeRepeating("DrawSmoke", 0f, 0.15f);
                GetComponent<AudioSource>().clip = FlySound;
                GetComponent<AudioSource>().Play();

                //视频播放场景不放大
                CameraControl.SceneScale = true;
            }
        }
        catch(Exception)
        {

        }
    }
    void OnMouseDown()
    {
        if (isReady)
        {
            // The joint is switched off while the bird is held, so it does not pull against the
            // pointer.
            spring.enabled = false;
            clickedOn = true;
            CameraControl.SceneScale = false;
        }
    }

    void OnMouseUp()
    {
        if (isReady)
        {
            spring.enabled = true;
            // Turning off isKinematic hands the bird to physics, so the re-enabled spring can pull
            // it.
            GetComponent<Rigidbody2D>().isKinematic = false;
            clickedOn = false;
            // Stops the gesture checks, so an open hand does not launch this bird again.
            makeNew.CanXuanZhuan = false;

            //延迟之后重设弹弓绳
            InvokeRepeating("ResetLineRender", 0f, 0.1f); //每0.1秒调用一次，1秒后取消
            Invoke("CancelResetLineRender", 1f);

            //当抬起小鸟时执行生成烟雾
            InvokeRepeating("DrawSmoke", 0f, 0.15f);

            //视频播放场景不放大
            CameraControl.SceneScale = true;
            //镜头跟随
            isFollow = true;
        }
        else
        {
            //视频播放显示张嘴动作
            GetComponent<Animator>().SetBool("isJump", true);
        }
    }


    void Dragging()
    {

        if (isReady)
        {
            Vector3 mouseWorldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            Vector2 catapultToMouse = mouseWorldPoint - catapult.position;

            // With maxStretch 4 the limit is 16 squared units. A pointer 6 units from the catapult
            // is pulled back to 4 units along the same direction.
            if (catapultToMouse.sqrMagnitude > maxStretchSqr)
            {
                rayToMouse.direction = catapultToMouse;
                mouseWorldPoint = rayToMouse.GetPoint(maxStretch);
            }

            // Sets a floor: -1 while x is between -0.8 and 0.5, and -2.57 elsewhere.
            if (mouseWorldPoint.x < 0.5 && mouseWorldPoint.x > -0.8)
            {
                if (mouseWorldPoint.y < -1f)
                {
                    mouseWorldPoint.y = -1f;
                }
            }
            else if (mouseWorldPoint.y < -2.57)
            {
                mouseWorldPoint.y = -2.57f;
            }

            mouseWorldPoint.z = transform.position.z;

            transform.position = mouseWorldPoint;
        }
    }


    //小鸟打到猪延迟销毁粒子
    private void OnCollisionEnter2D(Collision2D collision)
    {
        isFollow = false;

        // Each collision stops smoke and schedules the burst 4 seconds later.
        Invoke("PlayParticle", 4f);
        //停止烟雾生成
        CancelInvoke("DrawSmoke");
    }

    // 初始化小鸟
    void initBird()
    {
        // With the Animator removed and isReady true, a mouse release takes the launch branch
        // rather than the isJump animation.
        Destroy(GetComponent<Animator>());

        isReady = true;
        catapult = spring.connectedBody.transform;

        LineRendererSetup();
        rayToMouse = new Ray(catapult.position, Vector3.zero);
        leftCatapultToProjectile = new Ray(catapultLineLeft.transform.position, Vector3.zero);
        maxStretchSqr = maxStretch * maxStretch;

        // The as cast yields null for a collider that is not a circle, and reading radius then
        // throws.
        CircleCollider2D circle = GetComponent<Collider2D>() as CircleCollider2D;
        circleRadius = circle.radius;
    }



    //弹弓上的绳子
    void LineRendererSetup()
    {
        catapultLineLeft.SetPosition(0, catapultLineLeft.transform.position);
        catapultLineRight.SetPosition(0, catapultLineRight.transform.position);

        catapultLineLeft.sortingLayerName = "Foreground";
        catapultLineRight.sortingLayerName = "Foreground";
        // The higher order draws the left band in front of the right one.
        catapultLineLeft.sortingOrder = 3;
        catapultLineRight.sortingOrder = 1;
    }

    void LineRendererUpdate()
    {
        Vector2 catapultToProjectile = transform.position - catapultLineLeft.transform.position;
        leftCatapultToProjectile.direction = catapultToProjectile;
        // Extending the ray by the collider radius ends both bands at the bird's far side.
        Vector3 holdPos = leftCatapultToProjectile.GetPoint(catapultToProjectile.magnitude + circleRadius);

        catapultLineLeft.SetPosition(1, holdPos);
        catapultLineRight.SetPosition(1, holdPos);

        //长度不同宽度实现
        float tempDis = Vector3.Distance(gameObject.transform.position, catapultLineRight.transform.position);
        // The width is held between 0.15 and 0.3. At distance 2.5 from the right post it is 0.25;
        // at 4 it would be 0.1 and is raised to 0.15.
        float tempWidth = 0.5f - tempDis / 10f;
        if (tempWidth > 0.3f)
        {
            tempWidth = 0.3f;
        }
        if (tempWidth < 0.15f)
        {
            tempWidth = 0.15f;
        }

        catapultLineLeft.SetWidth(tempWidth, tempWidth);
        catapultLineRight.SetWidth(tempWidth, tempWidth);
    }

    //重设线段
    void ResetLineRender()
    {
        catapultLineLeft.SetPosition(0, catapultLineLeft.transform.position);
        catapultLineRight.SetPosition(0, catapultLineRight.transform.position);

        // Crossing each end point to the opposite post draws the slack band as a straight line
        // between the posts.
        catapultLineRight.SetPosition(1, catapultLineLeft.transform.position);
        catapultLineLeft.SetPosition(1, catapultLineRight.transform.position);
    }

    //取消重设线段
    void CancelResetLineRender()
    {
        CancelInvoke("ResetLineRender");
    }

    //生成烟雾
    void DrawSmoke()
    {
        // Alternates the two smoke prefabs on successive calls.
        if (smokeIndex == 0)
        {
            smokeIndex++;
            Instantiate(smoke1, gameObject.transform.position, Quaternion.identity);
        }
        else
        {
            smokeIndex = 0;
            Instantiate(smoke2, gameObject.transform.position, Quaternion.identity);
        }
    }

    //播放销毁小鸟粒子
    void PlayParticle()
    {
        // Hiding the collider and sprite leaves only the particle burst visible for the 0.5
        // seconds before removal.
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<ParticleSystem>().Play();
        Invoke("destroySelf", 0.5f);
    }
    //销毁小鸟自身
    void destroySelf()
    {
        // Sets the shared flag on MakeNewBird back to true just before this bird is removed.
        makeNew.CanClone = true;
        Destroy(gameObject);
    }

    void InitSelf()
    {
    }
}
