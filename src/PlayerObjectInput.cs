namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// What a player sent over the network this frame: whether it is pushing.
    /// </summary>
    public struct PlayerObjectInput
    {
        public static readonly PlayerObjectInput Empty = new PlayerObjectInput();

        public bool pushed;
    }
}
