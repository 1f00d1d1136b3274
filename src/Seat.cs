/*
 * One of four fixed seat positions in the lobby. The constructor looks up rotation, 3D position
 * and scale for seat numbers 1 to 4, and taken records whether the seat is occupied.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;

namespace Avatar_Gold_Grab_Christmas
{
    class Seat
    {
    
        public int number;

        public Vector3 position;

        public bool taken;

        public float scale;
        public float rotate;

        public Seat(int number)
        {
            this.number = number;

            // Any number outside 1 to 4 matches no case, which leaves rotate and scale at 0 and
            // position at Vector3.Zero.
            switch (number)
            {
                case 1:
                    rotate = 180.35f;
                    position = new Vector3(-14, -22.7f, 1.7f);
                    scale = 21;
                    break;
                case 2:
                    rotate = 192.3f;
                    position = new Vector3(-7.1f, -24.7f, -6.3f);
                    scale = 21;
                    break;
                case 3:
                    rotate = 178.4f;
                    position = new Vector3(3.3f, -23.9f, -6.3f);
                    scale = 21;
                    break;
                case 4:
                    rotate = 177.65f;
                    position = new Vector3(14.9f, -23.1f, 2.6f);
                    scale = 21;
                    break;
            }

        }

    }
}
