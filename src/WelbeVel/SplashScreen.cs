/*
 * Waits changeAfter seconds in a coroutine and then loads the scene named nextScene. Start first
 * deletes every PlayerPrefs key, so each launch through this scene begins with default settings.
 */
namespace WelbeVel
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class SplashScreen : MonoBehaviour
    {
        public float changeAfter = 1f;
        public string nextScene = "MainMenu";

        private IEnumerator changeScene()
        {
            yield return new WaitForSeconds(this.changeAfter);
            SceneManager.LoadScene(this.nextScene);
        }

        private void Start()
        {
            PlayerPrefs.DeleteAll();
            base.StartCoroutine(this.changeScene());
        }
    }
}
