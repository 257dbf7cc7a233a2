using UnityEngine;
public class JavaCallBradge : MonoBehaviour {

    public void HandleJavaCall()
    {
    }

}
