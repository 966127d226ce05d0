/*
 * Loads the scene named _sceneName in Single mode when clicked, replacing every loaded scene;
 * Start also sets the profiler's per-frame sample limit to -1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LoadSceneButton : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private string _sceneName;

    private void Start()
    {
        Profiler.maxNumberOfSamplesPerFrame = -1;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        SceneManager.LoadScene(_sceneName, LoadSceneMode.Single);
    }
}
