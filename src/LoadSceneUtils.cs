/*
 * Starts an async scene load behind the Loading overlay, which is made to block clicks and then
 * faded in. The active-scene check runs before the async load switches scenes, so
 * InitializeGameState is called when leaving the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class LoadSceneUtils
{
    public static void NextScene(Constants.CScene cScene)
    {
        GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.Loading.ToString()).GetComponent<CanvasGroup>().blocksRaycasts = true;
        GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.Loading.ToString()).GetComponent<CanvasGroup>().FadeIn(0.1f);
        SceneManager.LoadSceneAsync(cScene.ToString());

        if (SceneManager.GetActiveScene().name == Constants.CScene.Game.ToString())
        {
            GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.GameManager.ToString()).GetComponent<GameManager>().InitializeGameState();
        }
    }
}
