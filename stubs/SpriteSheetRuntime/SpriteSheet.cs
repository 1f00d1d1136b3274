// Replaces the sprite-sheet runtime library's SpriteSheet: one texture holding named sprites.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteSheetRuntime
{
    /// <summary>A texture with named source rectangles, looked up by index.</summary>
    public class SpriteSheet
    {
        private readonly List<Rectangle> rectangles;
        private readonly Dictionary<string, int> indices;

        /// <summary>Creates a sheet; names[i] names rectangles[i].</summary>
        public SpriteSheet(Texture2D texture, List<Rectangle> rectangles, IList<string> names)
        {
            Texture = texture;
            this.rectangles = rectangles;
            indices = new Dictionary<string, int>();
            for (int i = 0; i < names.Count; i++)
            {
                indices[names[i]] = i;
            }
        }

        /// <summary>The texture all sprites are cut from.</summary>
        public Texture2D Texture { get; }

        /// <summary>Index of the named sprite; throws if the sheet has no such sprite.</summary>
        public int GetIndex(string name)
        {
            if (name == null || !indices.TryGetValue(name, out int index))
            {
                throw new KeyNotFoundException("Sprite '" + name + "' is not in this sprite sheet");
            }
            return index;
        }

        /// <summary>Where the sprite at the index lies in the texture.</summary>
        public Rectangle SourceRectangle(int index)
        {
            return rectangles[index];
        }
    }
}
