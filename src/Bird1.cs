/*
 * Drives a slingshot bird. While held it follows the pointer within a stretch limit. On release
 * the spring joint pulls it toward the catapult until its speed starts to drop; then the joint is
 * removed and the bird flies on at its peak velocity. Two line renderers draw the band from each
 * post to the bird. isReady stays false until initBird runs. After a hit, smoke stops and the bird
 * bursts into particles and removes itself.
 */
using UnityEngine;

public class Bird1 : MonoBehaviour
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

    //控制烟雾效果换样式布尔值变量
    private int smokeIndex;
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isReady)
        {
            if (clickedOn)
            {
                Dragging();
            }

            //v3.6 
            if (spring != null)
            {
                if (!GetComponent<Rigidbody2D>().isKinematic)
                {
                    // A speed lower than last frame's means the spring has passed its rest point,
                    // and removing it while restoring prevVelocity launches the bird. Example:
                    // squared speeds of 9, 25, 36 and then 30 destroy the joint and reset the
                    // velocity to the one recorded at 36.
                    if (prevVelocity.sqrMagnitude > GetComponent<Rigidbody2D>().velocity.sqrMagnitude)
                    {
                        Destroy(spring);
                        GetComponent<Rigidbody2D>().velocity = prevVelocity;
                    }
                }

                // Velocity is only recorded once the bird is released, so drag movement never
                // counts as launch speed.
                if (!clickedOn)
                {
                    prevVelocity = GetComponent<Rigidbody2D>().velocity;
                }

                LineRendererUpdate();
            }



        }
        //判断是否镜头移动
        if (isFollow)
        {
            MainCamera.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,MainCamera.transform.position.z);
        }
    }


    void OnMouseDown()
    {
        if (isReady)
        {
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
            // is pulled back to 4 units along the same direction, measured from the catapult
            // position saved in initBird.
            if (catapultToMouse.sqrMagnitude > maxStretchSqr)
            {
                rayToMouse.direction = catapultToMouse;
                mouseWorldPoint = rayToMouse.GetPoint(maxStretch);
            }

            // Sets a floor for the dragged bird: -1 while x is between -0.8 and 0.5, and -2.57
            // elsewhere.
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
        // Each collision stops camera tracking and smoke, and schedules the burst 5 seconds later.
        isFollow = false;

        Invoke("PlayParticle", 5f);
        //停止烟雾生成
        CancelInvoke("DrawSmoke");
    }

    // 初始化小鸟
    void initBird()
    {
        // With the Animator gone and isReady set, OnMouseUp takes the launch branch instead of
        // playing the isJump animation.
        Destroy(GetComponent<Animator>());

        isReady = true;
        spring = GetComponent<SpringJoint2D>();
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
        catapultLineLeft.sortingOrder = 3;
        catapultLineRight.sortingOrder = 1;
    }

    void LineRendererUpdate()
    {
        Vector2 catapultToProjectile = transform.position - catapultLineLeft.transform.position;
        leftCatapultToProjectile.direction = catapultToProjectile;
        // Extending the ray by the collider radius ends both bands at the bird's far side, so they
        // wrap around it.
        Vector3 holdPos = leftCatapultToProjectile.GetPoint(catapultToProjectile.magnitude + circleRadius);

        catapultLineLeft.SetPosition(1, holdPos);
        catapultLineRight.SetPosition(1, holdPos);

        //长度不同宽度实现
        float tempDis = Vector3.Distance(gameObject.transform.position, catapultLineRight.transform.position);
        // The width shrinks as the bird moves away from the right post and is held between 0.15
        // and 0.3. At distance 2.5 it is 0.25; at 4 it would be 0.1 and is raised to 0.15.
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

        // Crossing each end point to the opposite post draws the bands as one straight line
        // between the posts after launch.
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
        // Hiding the collider and sprite first leaves only the particle burst visible for the 0.5
        // seconds before removal.
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<ParticleSystem>().Play();
        Invoke("destroySelf", 0.5f);
    }
    //销毁小鸟自身
    void destroySelf()
    {
        Destroy(gameObject);
    }
}
