/*
 * Turns mesh1 on when loaded and mesh2 on each enable, and hides the loading object at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class chepiii : MonoBehaviour {
    public GameObject loading;
    public Text loadingText;
    public GameObject mesh1;
    public GameObject mesh2;
    public GameObject[] meshes;

    int i;
  
    void Awake()
    {
        mesh1.SetActive(true);
    }
    void OnEnable()
    {
        mesh2.SetActive(true);
    }
    // Use this for initialization
    void Start () {
        loading.SetActive(false);
	}
}
