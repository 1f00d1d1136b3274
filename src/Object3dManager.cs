using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// The 3D props between the seats: the pot, the gold bars on it and the troll. World shows and
    /// hides them by their active flags; PawnGame hides them all in the menus.
    /// </summary>
    static class Object3dManager
    {
        /// <summary>
        /// A model placed in the scene.
        /// </summary>
        public class Object3d : GameplayObject
        {
            public Model model;
            public Vector3 position;
            public float scale = 1f;
            public Matrix world = Matrix.Identity;

            public Object3d(Model model, Vector3 position)
            {
                this.model = model;
                this.position = position;
            }

            public void Draw()
            {
                if (!active)
                    return;

                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        effect.EnableDefaultLighting();
                        effect.World = mesh.ParentBone.Transform * world;
                        effect.View = Camera.view;
                        effect.Projection = Camera.projection;
                    }
                    mesh.Draw();
                }
            }
        }

        /// <summary>
        /// The floor the props stand on, in front of the seats and in the camera's view.
        /// </summary>
        static readonly Vector3 potPosition = new Vector3(0f, -12f, -4f);

        public static Object3d potObject;
        public static Object3d trollObject;
        public static List<Object3d> goldBars = new List<Object3d>();

        public static void Initialize(ContentManager content)
        {
            potObject = new Object3d(content.Load<Model>("models/pot"), potPosition);
            trollObject = new Object3d(content.Load<Model>("models/troll"), potPosition + new Vector3(0f, 0f, 4f));

            // Three bars stacked on the pot's top.
            Model goldBar = content.Load<Model>("models/goldBar");
            goldBars.Add(new Object3d(goldBar, potPosition + new Vector3(-1.6f, 6f, 0f)));
            goldBars.Add(new Object3d(goldBar, potPosition + new Vector3(1.6f, 6f, 0f)));
            goldBars.Add(new Object3d(goldBar, potPosition + new Vector3(0f, 7.2f, 0f)));
        }

        public static void ActivateGoldBars(bool active)
        {
            foreach (Object3d bar in goldBars)
                bar.active = active;
        }

        public static void Update(GameTime gameTime)
        {
            potObject.world = Matrix.CreateScale(potObject.scale) * Matrix.CreateTranslation(potObject.position);
            trollObject.world = Matrix.CreateScale(trollObject.scale) * Matrix.CreateTranslation(trollObject.position);
            foreach (Object3d bar in goldBars)
                bar.world = Matrix.CreateScale(bar.scale) * Matrix.CreateTranslation(bar.position);
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            potObject.Draw();
            trollObject.Draw();
            foreach (Object3d bar in goldBars)
                bar.Draw();
        }
    }
}
