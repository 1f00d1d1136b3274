// Replaces the sprite-sheet runtime library's content reader for SpriteSheet .xnb files.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteSheetRuntime
{
    /// <summary>
    /// Reads a SpriteSheet: the texture, the rectangles (List&lt;Rectangle&gt;), then an Int32
    /// count and that many names in index order.
    /// </summary>
    public class SpriteSheetReader : ContentTypeReader<SpriteSheet>
    {
        /// <summary>Reads the sheet.</summary>
        protected override SpriteSheet Read(ContentReader input, SpriteSheet existingInstance)
        {
            Texture2D texture = input.ReadObject<Texture2D>();
            List<Rectangle> rectangles = input.ReadObject<List<Rectangle>>();
            int count = input.ReadInt32();
            string[] names = new string[count];
            for (int i = 0; i < count; i++)
            {
                names[i] = input.ReadString();
            }
            return new SpriteSheet(texture, rectangles, names);
        }
    }
}
