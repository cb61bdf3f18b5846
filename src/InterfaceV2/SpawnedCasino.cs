/*
 * Shows a "+N" casino-ticket popup at a world position and plays its tween forward; Finished hides
 * it and rewinds the tween so it can be shown again.
 */
using UnityEngine;

namespace InterfaceV2
{
    public class SpawnedCasino : MonoBehaviour
    {
        [SerializeField]
        private UILabel _casinoTicketsQuantity = null;

        [SerializeField]
        private UITweener _casinoTicketsTweener = null;

        public void Show(int quantity, Vector3 position)
        {
            _casinoTicketsQuantity.text = "+" + quantity.ToString();
            gameObject.transform.position = position;
            gameObject.SetActive(true);
            _casinoTicketsTweener.PlayForward();
        }

        public void Finished()
        {
            gameObject.SetActive(false);
            _casinoTicketsTweener.ResetToBeginning();
        }
    }
}
