/*
 * Shows one text object from a list at a time, chosen by an enum.
 */
using UnityEngine;

namespace RapBattle
{
    public class ScreenTexts : MonoBehaviour
    {

        public enum TextType
        {
            kVS,
            kChoose,
            kInstructions,
        }

        public GameObject[] texts;

        void Awake()
        {

        }

        /// <summary>
        /// Activates the entry whose index equals the enum value and deactivates all others, so
        /// texts must be ordered kVS, kChoose, kInstructions. For example, ShowText(kChoose)
        /// enables texts[1].
        /// </summary>
        public void ShowText(TextType newText)
        {

            for (int i = 0; i < texts.Length; i++)
            {
                if (i == (int)newText)
                {
                    texts[i].SetActive(true);
                }
                else
                {
                    texts[i].SetActive(false);
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
