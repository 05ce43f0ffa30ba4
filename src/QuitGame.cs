/*
 * Quits the app on a second Escape press within one second of the first. The first press only sets
 * the flag, and a coroutine clears it again after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuitGame : MonoBehaviour
{
    /// <summary>
    /// 判断是否点击一次退出
    /// </summary>
    public bool exitMessage = false;

	// Update is called once per frame
	void Update ()
    {
        //点击返回键，判断是否退出游戏
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (exitMessage == false)
            {
                exitMessage = true;
                // The coroutine is started by name, so the string must match the method name.
                StartCoroutine("ResetQuitMessage");
            }
            else
            {
                Application.Quit();
            }
        }
	}

    /// <summary>
    /// 重置退出字段
    /// </summary>
    /// <returns>1秒后重置</returns>
    IEnumerator ResetQuitMessage()
    {
        yield return new WaitForSeconds(1);
        if (exitMessage)
        {
            exitMessage = false;
        }
    }

}
