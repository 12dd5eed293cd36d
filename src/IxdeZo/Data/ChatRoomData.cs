namespace IxdeZo.Data
{
    /// <summary>
    /// A chat room of the room list (a row of the list holds two).
    /// </summary>
    public class ChatRoomData
    {
        public string RoomName;
    }
}
