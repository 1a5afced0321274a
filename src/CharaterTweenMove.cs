using UnityEngine;

public class CharaterTweenMove : MonoBehaviour
{
    /// <summary>
    /// 目标控制器
    /// </summary>
    private CharacterController mCharacterController;

    /// <summary>
    /// 每帧移动距离
    /// </summary>
    private Vector3 FrameMoveSpeed;

    /// <summary>
    /// 移动帧数
    /// </summary>
    private int FrameNum;

    /// <summary>
    /// 开始移动到目标结点
    /// </summary>
    /// <param name="controller"></param>
    /// <param name="targetPos"></param>
    /// <param name="time"></param>
    public static void Begin(CharacterController controller, Vector3 targetPos, float time)
    {
        CharaterTweenMove tweenMove = controller.GetComponent<CharaterTweenMove>();
        if (tweenMove == null)
        {
            tweenMove = controller.gameObject.AddComponent<CharaterTweenMove>();
        }
        tweenMove.BeginMove(controller, targetPos, time);
    }

    /// <summary>
    /// 获取移动速度
    /// </summary>
    /// <param name="controller"></param>
    /// <param name="targetPos"></param>
    /// <param name="time"></param>
    public void BeginMove(CharacterController controller, Vector3 targetPos, float time)
    {
        this.mCharacterController = controller;
        int framenum = (int)(time / Time.fixedDeltaTime);
        FrameNum = framenum;
        FrameMoveSpeed = (targetPos - transform.position) * (1f / Time.fixedDeltaTime) / framenum;
    }

    /// <summary>
    /// 开始发送位移
    /// </summary>
    void FixedUpdate()
    {
        if (FrameNum <= 0)
        {
            return;
        }
        mCharacterController.SimpleMove(FrameMoveSpeed);
        FrameNum--;
    }
}
