/*
 * Per-player lobby data that holds the PlayerObject built for a gamer in a given seat. The
 * ShipColor and ShipVariation setters store nothing, so both getters return 0. Serialize and
 * Deserialize only check their argument and read or write no packet data.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;

namespace Avatar_Gold_Grab_Christmas
{
    //Class for player data
    //is used when setting up the game lobby
    // to provide each player with their own avatar
    public class PlayerData
    {

        /// <summary>
        /// Assigning this property leaves shipColor unchanged.
        /// </summary>
        public byte ShipColor
        {
            get { return shipColor; }
            set
            {
            }
        }

        byte shipColor = 0;

        public byte ShipVariation
        {
            get { return shipVariation; }
            set
            {
            }
        }

        byte shipVariation = 0;

        /// <summary>
        /// The setter stores any value, including null; the body that runs for non-null values is
        /// empty.
        /// </summary>
        public PlayerObject PlayerObject
        {
            get { return playerObject; }
            set
            {
                playerObject = value;
                if (playerObject != null)
                {
                }
            }
        }

        PlayerObject playerObject = null;

        //Constructors
        public PlayerData(Gamer gamer, ContentManager content, bool npc, int seatNumber)
        {
            // The PlayerObject is built from the gamer, content, NPC flag and seat number, and
            // stored through the property setter.
            this.PlayerObject = new PlayerObject(gamer, content, npc, seatNumber);
        }

        public void Deserialize(PacketReader packetReader)
        {
            // A null reader throws ArgumentNullException; a valid reader is left untouched.
            if (packetReader == null)
                throw new ArgumentNullException("packetReader");

        }

        public void Serialize(PacketWriter packetWriter)
        {
            if (packetWriter == null)
                throw new ArgumentNullException("packetWriter");

        }

    }
}
