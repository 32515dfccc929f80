/*
 * On the battle-start event, shows a damage effect for two seconds of scaled time. The listener
 * added in Start is removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

namespace RapBattle
{
    public class EffectsController : MonoBehaviour
    {
        [SerializeField]private GameObject damageEffect;
        [SerializeField] private Transform humanDamagePos;
        [SerializeField] private Transform computerDamagePos;

        private void Start()
        {
            Messenger.AddListener(Events.RAP_START_SHOW_BATTLE, HandleShowBattle);
        }

        private void OnDestroy()
        {
            RemoveListeners();
        }

        private void RemoveListeners()
        {
            Messenger.RemoveListener(Events.RAP_START_SHOW_BATTLE, HandleShowBattle);
        }

        private void HandleShowBattle()
        {
            StartCoroutine(ShowDamage());
        }

        IEnumerator ShowDamage()
        {
            // The effect appears on the losing side: a computer win puts it at the human position,
            // and any other result puts it at the computer position.
            if (RapBattleData.GetWinnerType() == eWinnerType.COMPUTER)
            {
                damageEffect.transform.position = humanDamagePos.position;
            }
            else
            {
                damageEffect.transform.position = computerDamagePos.position;
            }

            damageEffect.SetActive(true);

            yield return new WaitForSeconds(2.0f);

            damageEffect.SetActive(false);

        }
    }
}
