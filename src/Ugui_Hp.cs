/*
 * Every frame, places this object a fixed height above an assigned target transform.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ugui界面中Hp_UI 的Panel挂载脚本
/// </summary>
public class Ugui_Hp : MonoBehaviour {

    Image img_My_Hp_Value;

    public Transform my_Hp_3DT;

    /// <summary>
    /// 血条距离自身的3D对象的高度
    /// </summary>
    public const float hp_3D_Hight = 2;

    void Awake () {
    }

    void Update () {

        if (my_Hp_3DT != null) {
            // Only y is offset: a target at (1, 0, 5) puts this at (1, 2, 5).
            this.transform.position = new Vector3 (
                my_Hp_3DT.position.x,
                my_Hp_3DT.position.y + hp_3D_Hight,
                my_Hp_3DT.position.z);
        }
    }
}
