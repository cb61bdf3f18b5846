namespace Constants
{
    public static class RoomInfo
    {
        /// <summary>
        /// One decoration slot of the room per member; the value is the index into
        /// RoomController.ElementList, which is sorted by RoomElement.TypeID, so the room holds one
        /// element per member.
        /// </summary>
        public enum RoomElementIndices
        {
            Floor1,
            Lamp,
            Tent,
            Gnome,
            Goose,
            RabbitPaw,
            FourLeafClover,
            Pet,
            Parrot
        }

        /// <summary>
        /// Index into RoomController.ItemsBought/ItemsBoughtWithPremium, as InAppProductsRewards
        /// numbers the products (Lucky12 is the second Gnome product).
        /// </summary>
        public enum BuyableElementIndices
        {
            Pet1,
            Pet2,
            Lucky1,
            Lucky2,
            Lucky3,
            Lucky4,
            Pet3,
            Pet4,
            Room1,
            Room2,
            Room3,
            Room4,
            Room5,
            Pet5,
            Lucky12
        }

        /// <summary>
        /// I2 term and sprite of each room a paywall tier gives (PaywallItemInfo.RoomRewardID 0..4 =
        /// room1..room5).
        /// </summary>
        public static readonly string[] RoomElementTermName =
        {
            "Store/StoreProductRoom1Title",
            "Store/StoreProductRoom2Title",
            "Store/StoreProductRoom3Title",
            "Store/StoreProductRoom4Title",
            "Store/StoreProductRoom5Title"
        };

        public static readonly string[] RoomElementSpriteName = { "icon_Room1", "icon_Room2", "icon_Room3", "icon_Room4", "icon_Room5" };

        /// <summary>
        /// The bought-item index of the room a paywall reward id names.
        /// </summary>
        public static int GetRoomID(int roomRewardId)
        {
            return (int)BuyableElementIndices.Room1 + roomRewardId;
        }
    }
}
