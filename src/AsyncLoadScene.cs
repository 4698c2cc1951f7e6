/*
 * Runs the loading screen: only when the active scene is named "LoadingScene" does Start begin
 * loading the scene named in GlobalManager.loadingSceneName with activation held back, and it
 * shows a random tip from Consts.LoginTips. Each Update eases the fill image toward the load
 * progress, shows a percentage and releases activation once the bar reads 100%.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class AsyncLoadScene : MonoBehaviour
{
    // 加载UI
    public Image loadingSlider;
    // 加载百分比文本
    public Text loadingText;

    // 插值速度
    private float loadingSpeed = 1;
    // 目标值
    private float targetValue;
    // 插值
    private float interpolation;

    private AsyncOperation operation;

    public Text tips;

    private void Start()
    {
        loadingSlider.fillAmount = 0;
        if (SceneManager.GetActiveScene().name == "LoadingScene")
            StartCoroutine(AsyncLoading());
        TipsDisplay();
    }

    /// <summary>
    ///  显示提示
    /// </summary>
    private void TipsDisplay()
    {
        int number = Random.Range(0, Consts.LoginTips.Length);
        tips.text = Consts.LoginTips[number];
    }

    /// <summary>
    /// 异步加载场景
    /// </summary>
    IEnumerator AsyncLoading()
    {
        operation = SceneManager.LoadSceneAsync(GlobalManager.loadingSceneName);//异步加载场景  
        operation.allowSceneActivation = false;
        yield return operation;
    }

    private void Update()
    {
        //不在 LoadingScene 里时没有开始异步加载
        if (operation == null)
            return;
        targetValue = operation.progress;//目标值为当前加载的进度值

        // Progress stops at 0.9 while activation is held, so without mapping it to 1 the bar could
        // never reach 100% and the scene would never activate.
        if (operation.progress >= 0.9f)
        {
            //progress值最大为0.9，progress+0.1是为了让整个过程看起来比较真实，实际上并不是固定从0-1的  
            targetValue = 1;
        }

        if (targetValue != loadingSlider.fillAmount)
        {
            //插值运算
            interpolation = Mathf.Lerp(loadingSlider.fillAmount, targetValue, Time.deltaTime * loadingSpeed);
            loadingSlider.fillAmount = interpolation;

            if (Mathf.Abs(loadingSlider.fillAmount - targetValue) < 0.01f)
            {
                loadingSlider.fillAmount = targetValue;
            }
        }

        loadingText.text = "载入中... " + ((int)(loadingSlider.fillAmount * 100)).ToString() + "%";
        if ((int)(loadingSlider.fillAmount * 100) == 100)
        {
            operation.allowSceneActivation = true;
        }
    }

}
