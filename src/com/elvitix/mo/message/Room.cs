namespace com.elvitix.mo.message {
    /// <summary>
    /// A room the client enters (CSEnterRoom names it by RoomID). HeroDetailWindow imports it by
    /// name only and uses no member of it.
    /// </summary>
    public class Room {
    }
}
