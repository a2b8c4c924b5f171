/*
 * Button handlers that load scenes by name or build index. StartRaid stores the chosen level type
 * in MAIN_VAR before loading MainGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI : MonoBehaviour
{
    public void ChangeScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    public void ChangeScene(int id)
    {
        SceneManager.LoadScene(id);
    }

    public void StartRaid(string name)
    {
        MAIN_VAR.levelType = name;
        SceneManager.LoadScene("MainGame");
    }
}
