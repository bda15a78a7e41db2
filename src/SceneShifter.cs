using UnityEngine;
using UnityEngine.SceneManagement;

//Loads scenes by name. Sits in the MainMenu scene and is kept across scenes like RunnerDataKeeper
public class SceneShifter : MonoBehaviour
{
    public static SceneShifter instance;

    private void Awake()
    {
        // Only the first shifter survives scene loads; the copy met on returning to MainMenu
        // destroys itself.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    //Game, MainMenu and Shop are the scenes in use
    public void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }
}
