using UnityEngine;

/// <summary>
/// 点击手机上的返回按钮，退出应用
/// </summary>
public class AndroidQuit : MonoBehaviour 
{
    /// <summary>  
    /// Use this for initialization  
    /// </summary>  
    void Start()
    {

    }

    /// <summary>  
    /// Update is called once per frame  
    /// </summary>  
    void Update()
    {
        // Unity reports the Android back key as Escape. The platform check stops other platforms
        // quitting on Escape.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
