/*
 * Draws the main menu on a 1024x768 layout stretched to the screen: a logo, a play button that
 * loads the GamePlay scene, and a button that pauses or resumes the assigned music source.
 */
using UnityEngine;

namespace Assets.QuanoNix.MainMenu
{
    public class Main : MonoBehaviour
    {
        public Texture2D play, logo, music;
        Vector3 scale;
        public AudioSource musics;
        public GUISkin skin;
        public float originalWidth = 1024;
        public float originalHeight = 768;
        void Start()
        {
        }
        void Update()
        {
        }
        void OnGUI()
        {
            GUI.skin = skin;
            scale.x = Screen.width / originalWidth;
            scale.y = Screen.height / originalHeight;
            scale.z = 1;
            var svMat = GUI.matrix;
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
            GUI.Label(new Rect(100, 5, 768f, 230.25f), logo, string.Empty);

            // Because of the else, the music button is neither drawn nor checked in the frame
            // where the play button is clicked.
            if (GUI.Button (new Rect (60, 380, 369, 153), play, string.Empty)) {
                Application.LoadLevel("GamePlay");
            }
            else if (GUI.Button (new Rect (900, 20, 100, 120), music, string.Empty)) {
                if (musics.isPlaying)
                { musics.Pause(); }
                else
                {
                    musics.Play();
                }
            }

            // Restoring the saved matrix keeps this scaling out of GUI drawn by other scripts.
            GUI.matrix = svMat;
        }
    }
}
