/*
 * Keeps one static camera for the 3D scene and rebuilds its view matrix each frame. Initialize
 * sets the starting vectors and the perspective projection. Game code then calls setPosition with
 * a point to follow, which clamps it into the arena, eases cameraPosition toward it and adds any
 * shake. Update reads pad one, may steer the offset and target by hand, runs the timed zoom-out,
 * and ends with CreateLookAt. The eye of the view comes from cameraPositionChange through
 * cameraWorld, while cameraPosition plus cameraTarget is the point looked at.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Avatar_Gold_Grab_Christmas
{
    public abstract class Camera
    {
        static int nearClippingDistance = 1;
        static int farClippingDistance = 10000;
        public static Vector3 cameraPosition { get; set; }
        
        /// <summary>
        /// Goal that setPosition eases cameraPosition toward; it is rewritten on every follow call,
        /// so its starting value only matters before the first one.
        /// </summary>
        public static Vector3 wantedCameraPosition = new Vector3(0f, 0f, 0f);
        public static Vector3 cameraFightPosition = new Vector3(0f, 0f, 0f);
        public static Vector3 cameraDirection;
        public static Vector3 cameraUp;
        static float speed;

        public static Vector3 cameraRotation;
        public static Vector3 shakeDir = new Vector3(0f);
        static float cameraScale = 1f;
        static float cameraRotationX = 1f;
        static float cameraRotationY = 1f;
        static float cameraRotationZ = 1f;

        public static Vector3 cameraTarget;
        public static Vector3 fightTarget;
        public static Vector3 p1Target;
        public static Vector3 p2Target;
        public static Vector3 cameraPositionChange;

        static Matrix cameraWorld;
        public static Matrix view { get; set; }
        public static Matrix projection { get; set; }

        static bool cameraSteeringOn;
        static float angle;

        static float rightStickX;
        static float rightStickY;
        static float leftStickX;
        static float leftStickY;
        static Vector2 rightStick;
        static Vector2 leftStick;

        static float menuInputTimer = 0f;

        public static bool setCameraPositionManual;
        public static bool debugOn;

        static KeyboardState keyboardState;
        static GamePadState gamePadState;

        private static int shakeTimer = 0;
        public static bool shaking = false;
        public static bool shakingLittle = false;
        private static Random random = new Random();
        /// <summary>
        /// Floor height for the follow camera: setPosition keeps y at least bottom + 30 + z / 2.5,
        /// and NewGame sets it back to 0.
        /// </summary>
        public static float bottom = 0;
        public static bool zoomOut = false;
        static float zoomOutTime = 4000;
        private static int zoomOutTimer;
        /// <summary>
        /// Lower bound for z in setPosition; any nonzero value also lifts the cap of 50 there. With
        /// minZ equal to maxZ during a zoom-out, z becomes 200 and the wanted Z is 300.
        /// </summary>
        public static float minZ = 0f;
        public static float maxZ = 200f;

        private static float minY = 0f;
        private static float minX = -120f;
        private static float maxX = 120f;

        public static void Initialize(Game game, Vector3 pos, Vector3 target, Vector3 up, bool SetCameraPositionManual, bool DebugOn, Viewport viewPort)
        {
            cameraPosition = pos;
            cameraDirection = target - pos;
            cameraDirection.Normalize();
            cameraUp = up;

            // CreateLookAt runs here before Update has built cameraWorld, so this first view only
            // lasts until the first Update replaces it.
            CreateLookAt();

            setCameraPositionManual = SetCameraPositionManual;

            cameraSteeringOn = false;
            debugOn = DebugOn;
            wantedCameraPosition = new Vector3(0f, 0f, 0f);

            speed = 0.5f;

            cameraPositionChange = cameraPosition;
            cameraPositionChange = new Vector3(10f, 1f, 135f);
            cameraFightPosition = new Vector3(10f, 1f, 135f);

            // Both getters return float, so the aspect ratio is a real division; 1280 by 720 gives
            // about 1.78.
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, GlobalProperties.getScreenWidth() / GlobalProperties.getScreenHeight(), (float)nearClippingDistance, (float)farClippingDistance);
            cameraTarget = new Vector3(10f, 20f, 0f);
            fightTarget = new Vector3(10f, 20f, 0f);
        }

        public static void setPosition(float x, float y, float z)
        {
            // While the debug steering of Update is on, this follow block is skipped and only the
            // shake still applies.
            if (!cameraSteeringOn)
            {
                // The order of these clamps matters. z is first raised to minZ, then x is kept
                // inside [-120, 120] across a half-width of z * 0.5, then z is capped at 50 when
                // not zoomed out. For example, x = 110 and z = 40 gives x = 120 - 20 = 100.
                z -= 50;
                if (z < 0)
                    z = 0;
                if (z < minZ)
                    z = minZ;

                if (x + z * 0.5f > maxX)
                    x = maxX - z * 0.5f;
                if (x - z * 0.5f < minX)
                    x = minX + z * 0.5f;

                if (minZ == 0 && z > 50)
                    z = 50;

                minY = bottom + 30 + z / 2.5f;
                    
                if (y < minY)
                    y = minY;

                wantedCameraPosition.X = x;
                wantedCameraPosition.Y = y;
                wantedCameraPosition.Z = z + 100;
                // Moves a tenth of the remaining distance per call, so the camera approaches the
                // goal smoothly and never quite reaches it; a gap of 50 units leaves 45 after one
                // call.
                cameraPosition = Vector3.Lerp(cameraPosition, wantedCameraPosition, 0.1f);
            } 

            // The shake offset is added after the lerp, so the next call starts from the shaken
            // position and pulls it back toward the goal. Next excludes its upper bound, giving
            // offsets from -10 to 10 here and -3 to 3 below.
            if (shaking)
            {
                shakeDir.X = random.Next(-10, 11);
                shakeDir.Y = random.Next(-10, 11);
                cameraPosition += shakeDir;
                shakeTimer++;
            }
            else if (shakingLittle)
            {
                shakeDir.X = random.Next(-3, 4);
                shakeDir.Y = random.Next(-3, 4);
                cameraPosition += shakeDir;
                shakeTimer++;
            }

            // The timer counts calls while either shake is on, so a shake lasts 61 calls of
            // setPosition before both flags are cleared.
            if (shakeTimer > 60)
            {
                shaking = false;
                shakingLittle = false;
                shakeTimer = 0;
            }
        }

        /// <summary>
        /// Places the camera at once without clamping or easing; later setPosition calls ease from
        /// here.
        /// </summary>
        public static void setCameraStartPosition(float x, float y, float z)
        {
            cameraPosition = new Vector3(x, y, z);
        }
        
        public static void Update(GameTime gameTime)
        {
            cameraRotation = new Vector3(cameraRotationX, cameraRotationY, cameraRotationZ);

            // The translation is multiplied last, so cameraWorld.Translation equals
            // cameraPositionChange; the scale and the fixed one-radian rotations do not move the
            // eye that CreateLookAt takes from it.
            cameraWorld = Matrix.Identity * Matrix.CreateScale(cameraScale) * Matrix.CreateRotationX(cameraRotationX) * Matrix.CreateRotationY(cameraRotationY) * Matrix.CreateRotationZ(cameraRotationZ) * Matrix.CreateTranslation(cameraPositionChange);
            
            gamePadState = GamePad.GetState(PlayerIndex.One);
            leftStick = gamePadState.ThumbSticks.Left;
            rightStick = gamePadState.ThumbSticks.Right;
            leftStickX = leftStick.X;
            leftStickY = leftStick.Y;
            rightStickX = rightStick.X;
            rightStickY = rightStick.Y;

            // While the camera is steered by hand, setPosition no longer moves it toward the
            // wanted position.
            cameraSteeringOn = setCameraPositionManual;

            if (setCameraPositionManual)
            {

                // Only the sign of each stick axis counts: any deflection moves the offset by
                // speed (0.5) per frame, and the right stick moves cameraTarget by 0.1 per frame.
                if (leftStickY > 0)
                {
                    cameraPositionChange -= new Vector3(1f * speed, 0f, 0f);
                    if (debugOn)
                        System.Diagnostics.Debug.WriteLine("  " + cameraPositionChange);
                }
                else if (leftStickY < 0)
                {
                    cameraPositionChange += new Vector3(1f * speed, 0f, 0f);
                    if (debugOn)
                        System.Diagnostics.Debug.WriteLine("  " + cameraPositionChange);
                }

                if (leftStickX > 0)
                {
                    cameraPositionChange -= new Vector3(0f, 0f, 1f * speed);
                    if (debugOn)
                        System.Diagnostics.Debug.WriteLine("  " + cameraPositionChange);
                }
                else if (leftStickX < 0)
                {
                    cameraPositionChange += new Vector3(0f, 0f, 1f * speed);
                    if (debugOn)
                        System.Diagnostics.Debug.WriteLine("  " + cameraPositionChange);
                }

                if (rightStickY > 0)
                {
                    cameraTarget.Y += 0.1f;
                    if (debugOn)
                        System.Diagnostics.Debug.WriteLine("  " + cameraTarget);
                }
                else if (rightStickY < 0)
                {
                    cameraTarget.Y -= 0.1f;
                    if (debugOn)
                        System.Diagnostics.Debug.WriteLine("  " + cameraTarget);
                }

                if (rightStickX > 0)
                {
                    cameraTarget.Z -= 0.1f;
                    if (debugOn)
                        System.Diagnostics.Debug.WriteLine("  " + cameraTarget);
                }
                else if (rightStickX < 0)
                {
                    cameraTarget.Z += 0.1f;
                    if (debugOn)
                        System.Diagnostics.Debug.WriteLine("  " + cameraTarget);
                }

                // The shoulder buttons raise or lower the eye; LeftShoulder wins when both are
                // held.
                if (gamePadState.IsButtonDown(Buttons.LeftShoulder))
                {
                    cameraPositionChange += new Vector3(0f, 1f * speed, 0f);
                }
                else if (gamePadState.IsButtonDown(Buttons.RightShoulder))
                {
                    cameraPositionChange -= new Vector3(0f, 1f * speed, 0f);
                }
            }

            // For zoomOutTime (4000 ms), minZ forces z up to maxZ. After that it settles at
            // 100, not 0, which also lifts the z cap of 50 in setPosition.
            if (zoomOut)
            {
                // Adds the milliseconds part of this frame's elapsed time; the zoom ends on the
                // first frame the total passes 4000.
                zoomOutTimer += gameTime.ElapsedGameTime.Milliseconds;

                if (zoomOutTimer > zoomOutTime)
                {
                    zoomOutTimer = 0;
                    minZ = 100f;
                    zoomOut = false;
                }
                else
                    minZ = maxZ;
            }

            CreateLookAt();
        }

        static private void CreateLookAt()
        {
            // The look-at point is cameraPosition offset by cameraTarget, so the follow motion of
            // setPosition and any shake shift where the camera looks, while the eye stays at
            // cameraPositionChange.
            view = Matrix.CreateLookAt(cameraWorld.Translation, cameraPosition + cameraTarget, cameraUp);
        }

        /// <summary>
        /// Calling again during a zoom-out restarts the full 4000 ms window because the timer is
        /// zeroed.
        /// </summary>
        public static void ZoomOut()
        {
            zoomOut = true;
            zoomOutTimer = 0;
        }

        public static void NewGame()
        {
            // Puts the follow point at (0, 0, -20) and drops the floor back to 0; the next
            // setPosition call clamps and eases from there.
            setCameraStartPosition(0f, 0f, -20f);
            bottom = 0;
        }
    }
}
