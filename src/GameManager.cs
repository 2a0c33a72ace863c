/*
 * Keeps one GameManager alive across scene loads, destroying later copies in Awake, and copies the
 * active scene's build index into SceneNum whenever it changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public int SceneNum;
    public int LevelNum;

    private void Awake()
    {
        if (instance==null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance!=this)
        {
            Destroy(gameObject);
        }
    }
    void Update()
    {
        if (SceneNum!=SceneManager.GetActiveScene().buildIndex)
        {
            SceneNum = SceneManager.GetActiveScene().buildIndex;
        }
    }  
}
