/*
 * Routes an element id to one of a serialized list of RoomElementHandler components through a
 * scene-wide single instance. Ids at or beyond the list's count are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

namespace InterfaceV2
{
    public class RoomElementHandlerManager : MonoBehaviour
    {
        private static RoomElementHandlerManager _instance = null;

        /*******************************************************************/

        [SerializeField]
        private List<RoomElementHandler> _roomElementHandlerControllers;

        /*******************************************************************/

        public static RoomElementHandlerManager SINGLETON
        {
            get
            {
                return _instance;
            }
        }

        /*******************************************************************/

        private void Start()
        {
            // The instance is registered in Start, so other scripts that read SINGLETON in their
            // own Awake will still see null.
            if (_instance == null) //Armazena esta instancia como a instancia unica (singleton) caso ela nao exista ainda
            {
                _instance = this;
            }
            else //Destroi outra instancia caso ela exista
            {
                Destroy(gameObject);
            }
        }

        /*******************************************************************/

        public void SwitchRoomElement(int id)
        {
            if (id < _roomElementHandlerControllers.Count)
            {
                // The id is used directly as a list position, so handlers must be ordered in the
                // inspector to match their ids.
                _roomElementHandlerControllers[id].SwitchElement();
            }
        }

        /*******************************************************************/
    }
}
