using UnityEngine;

public class ClearDirector : MonoBehaviour
{
    //*************************
    // 起動したサブスイッチの数
    //*************************
    public static int clearNum = 0;
}
