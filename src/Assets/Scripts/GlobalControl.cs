/*
 * Keeps one score holder alive across scene loads; any later copy, such as one from a reloaded
 * scene, destroys itself.
 */
using UnityEngine;

public class GlobalControl : MonoBehaviour
{

    public static GlobalControl Instance;
    public float gameScoreTotal;
    public float levelScoreTotal;

    void Awake()
    {
        if(Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if(Instance != this)
        {
            Destroy(gameObject);
        }
    }
}
