/*
 * Aims a character rig at a world-space target and toggles a hammer prop. UpdateModelRot first
 * turns the spine bone toward the target within plus or minus MaxBodyRotAngle. It then swings the
 * upper arm so the upper-arm-to-hand line points at the target, and pulls the arm back to at most
 * MaxHandRotAngle from the spine's forward when it strays to one side. Two helper transforms,
 * parented to the spine on the first call and then reused, give the spine's current axes in world
 * space.
 */
using UnityEngine;

public class PlayerModelHelper : MonoBehaviour
{
    public Transform bodySpine;
    public Transform bodyUpperArm;
    public Transform bodyHand;
    [HowinInspectorLabel("造房子用的锤子")]
    public Transform hammer;
    public float MaxBodyRotAngle = 70;
    public float MaxHandRotAngle = 70;

    Transform forwardHelpTrans;
    Transform rightHelpTrans;

    [HideInInspector]
    public Transform self;
    void Awake()
    {
        // Awake caches the transform for UpdateModelRot, and the hammer starts hidden until
        // ShowHammer is called.
        self = transform;


        if (hammer != null)
        {
            hammer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 修改姿态，spine骨头看向目标, 带转身
    /// </summary>
    public void UpdateModelRot(Vector3 fireTargetPos)
    {

        //修改身体旋转
        if (bodySpine != null)
        {
            //切换三维坐标系，确定向左向右旋转的逻辑
            Vector3 oa = self.forward;
            Vector3 ob = self.right;
            Vector3 oc = fireTargetPos - bodySpine.position;

            float tempangle = Vector3.Angle(oa, oc);
            // a and b are the lengths of oc projected onto the unit forward and right axes, so
            // Atan2(b, a) is the signed turn in degrees: a target ahead-right at equal distances
            // gives 45, and one straight to the right gives 90, which after negation clamps to -70
            // with the default limit.
            float a = oc.magnitude * Mathf.Cos(tempangle * Mathf.Deg2Rad);
            tempangle = Vector3.Angle(oc, ob);
            float b = oc.magnitude * Mathf.Cos(tempangle * Mathf.Deg2Rad);


            tempangle = Mathf.Atan2(b, a) * Mathf.Rad2Deg;

            //左撇子,改成向左旋转
            tempangle = -tempangle;
            if (tempangle < -MaxBodyRotAngle)
            {
                tempangle = -MaxBodyRotAngle;
            }
            if (tempangle > MaxBodyRotAngle)
            {
                tempangle = MaxBodyRotAngle;
            }

            // Only local x receives the clamped angle; z is zeroed and y is kept as it was.
            Vector3 localBodySpineEuler = bodySpine.localEulerAngles;
            localBodySpineEuler.x = tempangle;
            localBodySpineEuler.z = 0;
            bodySpine.localEulerAngles = localBodySpineEuler;
        }

        /*修改手臂旋转，从手把骨头朝向骨骼末端，到手臂朝向锤子
         */
        Vector3 curFireModelFoward = bodyHand.position - bodyUpperArm.position;//为了标明铁锤朝向，使用手把骨头
        Vector3 targetFireModelFoward = fireTargetPos - bodyUpperArm.position;
        // Premultiplying the world rotation turns the arm by exactly the rotation that takes the
        // current hand direction onto the target direction.
        bodyUpperArm.rotation = Quaternion.FromToRotation(curFireModelFoward, targetFireModelFoward) * bodyUpperArm.rotation;



        /*限制手臂旋转,方法：根据bodySpin生成转向左右的辅助trans，进行计算，限制[MaxHandRotAngle]
         */
        GameObject go;

        if (forwardHelpTrans == null && bodySpine != null)
        {
            go = new GameObject("forward辅助点");
            go.transform.parent = bodySpine;
            // Children at local (0,1,0) and (0,0,-1) make their offsets from the spine equal the
            // spine's local +Y and -Z in world space, which serve as body forward and right below.
            go.transform.localPosition = new Vector3(0, 1, 0);
            go.transform.localEulerAngles = Vector3.zero;
            forwardHelpTrans = go.transform;
        }

        if (rightHelpTrans == null && bodySpine != null)
        {
            go = new GameObject("right辅助点");
            go.transform.parent = bodySpine;
            go.transform.localPosition = new Vector3(0, 0, -1);
            go.transform.localEulerAngles = Vector3.zero;
            rightHelpTrans = go.transform;
        }

        if (forwardHelpTrans != null && rightHelpTrans != null)
        {
            Vector3 bodyForward = forwardHelpTrans.position - bodySpine.position;
            Vector3 bodyRight = rightHelpTrans.position - bodySpine.position;
            curFireModelFoward = bodyHand.position - bodyUpperArm.position;
            //如果指向右面，才需要调整
            if (Vector3.Dot(curFireModelFoward, bodyRight) < 0)
            {
                float angleBetweenHandAndBodyForward = Vector3.Angle(curFireModelFoward, bodyForward);
                if (angleBetweenHandAndBodyForward > MaxHandRotAngle)
                {
                    Vector3 fixHandAxis = Vector3.Cross(curFireModelFoward, bodyForward);
                    // Rotating about Cross(arm, bodyForward) moves the arm toward bodyForward by
                    // the excess, which leaves it exactly at the limit: an arm 100 degrees off
                    // with a limit of 70 turns back 30.
                    bodyUpperArm.rotation = Quaternion.AngleAxis(angleBetweenHandAndBodyForward - MaxHandRotAngle, fixHandAxis) * bodyUpperArm.rotation;
                }
            }
        }
    }

    public void ShowHammer()
    {
        if (hammer != null)
        {
            hammer.gameObject.SetActive(true);
        }
    }
    public void HideHammer()
    {
        if (hammer != null)
        {
            hammer.gameObject.SetActive(false);
        }
    }
}
