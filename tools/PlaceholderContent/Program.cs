// Writes the game's placeholder content as .xnb files (uncompressed, DesktopGL, version 5):
// plain-filled textures and sprite sheets, DejaVu Sans sprite fonts, silent sounds, empty
// avatar clips and box models. Usage: dotnet run --project tools/PlaceholderContent -- src/Content
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using StbTrueTypeSharp;

/// <summary>One named sprite of a sheet; Frames &gt; 1 expands to name_01 … name_NN.</summary>
record Sprite(string Name, int W, int H, uint Rgb, int Frames = 1);

static class Program
{
    /// <summary>
    /// Prefix of the content reader names. Each body refers to a reader by its 1-based place in the
    /// list passed to WriteXnb.
    /// </summary>
    const string Reader = "Microsoft.Xna.Framework.Content.";
    /// <summary>
    /// Suffixes that make a list's element type assembly-qualified inside the generic reader name
    /// ListReader builds.
    /// </summary>
    const string XnaAssembly = ", Microsoft.Xna.Framework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=842cf8be1de50553";
    const string CoreAssembly = ", mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
    const string FontFile = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
    /// <summary>
    /// Surface format codes written in texture headers: 0 for the four-byte colour pixels Fill and
    /// WriteFont lay out, 4 for the DXT1 blocks WriteSheet builds.
    /// </summary>
    const int SurfaceColor = 0, SurfaceDxt1 = 4;

    // Colours (0xRRGGBB). Selected choices are light gold, unselected a darker brown.
    const uint Selected = 0xF2D27A, Unselected = 0x6B4A2B, Panel = 0x24304F, Message = 0x2F5560;

    /// <summary>
    /// Each entry becomes its own 32×32 single-colour texture file, named by its entry.
    /// </summary>
    static readonly (string Name, uint Rgb)[] Textures =
    {
        ("gradient", 0x3A6EA5), ("cat", 0xC98B4B), ("chat_ready", 0x4CAF50),
        ("chat_able", 0x9E9E9E), ("chat_talking", 0x2196F3), ("chat_mute", 0xE53935),
    };

    /// <summary>
    /// Sprite sheets by output path. Sprites of one colour share one packed block, so all selected
    /// frames of a sheet are one gold area and all unselected frames one brown area.
    /// </summary>
    static readonly (string Path, Sprite[] Sprites)[] Sheets =
    {
        ("menu/menuSheet1", Choices(420, 90, "oneplayer", "multiplayer")),
        ("menu/menuSheet2", Choices(420, 90, "exit", "online")),
        ("menu/menuSheet3", Choices(230, 70, "easy", "normal")),
        ("menu/menuSheet4", [.. Choices(230, 70, "hard"), .. Choices(420, 90, "yes")]),
        ("menu/menuSheet5", Choices(420, 90, "no", "resume")),
        ("menu/menuSheet6",
        [
            .. Choices(420, 90, "buy", "local"),
            new("MenuFrame", 1000, 560, Panel), new("multiplayer_frame", 1000, 420, Panel),
            new("avatar_gold_grab_logo", 900, 220, 0xC62828), new("gold_empty", 600, 50, 0x3E3222),
            new("gold_filled", 600, 50, 0xFFC107), new("instructions", 1200, 600, Panel),
            new("purchase_menu", 900, 500, Panel), new("Messagebackground", 900, 300, Message),
            new("Highscore", 360, 200, 0x5E35B1), new("button_a", 70, 70, 0x43A047),
            new("button_b", 70, 70, 0xE53935), new("pawn_boxart", 300, 300, 0x00897B),
        ]),
        ("ui/uISheet1", [new("playerFrame", 300, 90, 0x37474F)]),
        ("Effects/effectSheet1", [new("whiteScreen", 16, 16, 0xFFFFFF)]),
    };

    /// <summary>
    /// Font paths with the pixel height WriteFont scales to.
    /// </summary>
    static readonly (string Path, int Pixels)[] Fonts =
    {
        ("Fonts/AJ", 40), ("Fonts/AvatargoldgrabFont2", 64), ("Fonts/AvatargoldgrabFont3", 36),
    };

    /// <summary>
    /// Each path gets the same tenth of a second of silence.
    /// </summary>
    static readonly string[] Sounds =
    {
        "audio/music/menuSong", "audio/music/gameOnSong", "audio/soundEffect/Winner", "audio/soundEffect/hitIt",
        "audio/soundEffect/goldSound", "audio/soundEffect/menuMove", "audio/soundEffect/menuSelect",
        "audio/soundEffect/pausSound", "audio/soundEffect/Ready", "audio/soundEffect/Game",
        "audio/soundEffect/Bra_Markor", "audio/soundEffect/InteBra_Markor",
        "audio/soundEffect/Bra_Traeff", "audio/soundEffect/InteBra_Traeff",
    };

    /// <summary>
    /// Clip names and lengths in seconds. Each clip is written with no keyframes.
    /// </summary>
    static readonly (string Name, double Seconds)[] Clips =
    {
        ("ready1", 2), ("ready2", 2), ("ready3", 2), ("ready4", 2), ("idle1", 3), ("idle2", 3),
        ("idle3", 3), ("idle4", 3), ("grab", 1), ("win", 3), ("trapped", 2), ("lose", 3), ("nograb", 1),
    };

    /// <summary>
    /// Full box sizes and their diffuse colour for WriteModel.
    /// </summary>
    static readonly (string Path, Vector3 Size, uint Rgb)[] Models =
    {
        ("models/pot", new Vector3(8, 6, 8), 0x3C3F44),
        ("models/goldBar", new Vector3(3, 1.2f, 1.5f), 0xFFC700),
        ("models/troll", new Vector3(6, 10, 4), 0x2E7D32),
    };

    /// <summary>
    /// Set once in Main and joined to every path in WriteXnb.
    /// </summary>
    static string outDir;

    static void Main(string[] args)
    {
        // Without an argument, the output goes to src/Content under the working directory.
        outDir = args.Length > 0 ? args[0] : "src/Content";
        foreach (var (name, rgb) in Textures)
        {
            // Texture2DReader is the only reader, so the texture's id is 1. 32 × 32 = 1024 pixels
            // at four bytes each make 4096 bytes of data.
            WriteXnb(name, [Reader + "Texture2DReader"], 0, w => WriteTexture(w, 1, SurfaceColor, 32, 32, Fill(32 * 32, rgb)));
        }
        foreach (var (path, sprites) in Sheets)
        {
            WriteSheet(path, sprites);
        }
        foreach (var (path, pixels) in Fonts)
        {
            WriteFont(path, pixels);
        }
        foreach (var path in Sounds)
        {
            WriteXnb(path, [Reader + "SoundEffectReader"], 0, WriteSilence);
        }
        foreach (var (name, seconds) in Clips)
        {
            // The body is the reader id, the clip name, its length in ticks, and the two zero
            // counts.
            WriteXnb("AvatarAnimations/" + name, ["CustomAvatarAnimation.CustomAvatarAnimationDataReader, Stubs"], 0, w =>
            {
                w.Write7BitEncodedInt(1);
                w.Write(name);
                w.Write(TimeSpan.FromSeconds(seconds).Ticks);
                w.Write(0); // keyframes
                w.Write(0); // expression keyframes
            });
        }
        foreach (var (path, size, rgb) in Models)
        {
            WriteModel(path, size, rgb);
        }
    }

    /// <summary>A 12-frame selected and a 12-frame unselected look for each choice.</summary>
    static Sprite[] Choices(int w, int h, params string[] names)
    {
        // Each name yields two sprites of 12 frames, so Choices(420, 90, "no", "resume") gives
        // four sprites and 48 named frames.
        return names.SelectMany(n => new[] { new Sprite(n + "_selected", w, h, Selected, 12), new Sprite(n + "_unselected", w, h, Unselected, 12) }).ToArray();
    }

    /// <summary>Writes header, type-reader list and shared-resource count, then the body; patches the file size.</summary>
    static void WriteXnb(string path, string[] readers, int sharedResources, Action<BinaryWriter> body)
    {
        var stream = new MemoryStream();
        var w = new BinaryWriter(stream);
        w.Write("XNBd"u8);
        w.Write((byte)5); // version
        w.Write((byte)0); // flags: uncompressed
        w.Write(0); // file size, patched below
        // The reader count, then each reader's name with a version.
        w.Write7BitEncodedInt(readers.Length);
        foreach (var reader in readers)
        {
            w.Write(reader);
            w.Write(0); // reader version
        }
        // The count of objects written after the main one. WriteModel uses three.
        w.Write7BitEncodedInt(sharedResources);
        body(w);
        w.Flush();
        byte[] bytes = stream.ToArray();
        // The size covers the whole file, header included. It goes at offset 6, after the four
        // magic bytes, the version byte and the flags byte.
        BitConverter.TryWriteBytes(bytes.AsSpan(6), bytes.Length);
        string file = Path.Combine(outDir, path + ".xnb");
        // Creates nested folders such as audio/music before writing.
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, bytes);
        Console.WriteLine($"{file} ({bytes.Length} bytes)");
    }

    /// <summary>
    /// A single-level texture: reader id, surface format, size, one mip level, then the byte length
    /// and the data, which must already be in that format.
    /// </summary>
    static void WriteTexture(BinaryWriter w, int readerId, int format, int width, int height, byte[] data)
    {
        w.Write7BitEncodedInt(readerId);
        w.Write(format);
        w.Write(width);
        w.Write(height);
        w.Write(1); // mip levels
        w.Write(data.Length);
        w.Write(data);
    }

    /// <summary>
    /// Four bytes per pixel in R, G, B, A order with alpha at 255. The Selected colour 0xF2D27A
    /// gives F2, D2, 7A, FF.
    /// </summary>
    static byte[] Fill(int pixels, uint rgb)
    {
        var data = new byte[pixels * 4];
        for (int i = 0; i < data.Length; i += 4)
        {
            data[i] = (byte)(rgb >> 16);
            data[i + 1] = (byte)(rgb >> 8);
            data[i + 2] = (byte)rgb;
            data[i + 3] = 255;
        }
        return data;
    }

    /// <summary>
    /// A rectangle list: the list reader id, the count, then X, Y, W, H of each as plain ints, with
    /// no reader id per item.
    /// </summary>
    static void WriteRectangles(BinaryWriter w, int listReaderId, IList<(int X, int Y, int W, int H)> rects)
    {
        w.Write7BitEncodedInt(listReaderId);
        w.Write(rects.Count);
        foreach (var r in rects)
        {
            w.Write(r.X);
            w.Write(r.Y);
            w.Write(r.W);
            w.Write(r.H);
        }
    }

    /// <summary>
    /// Packs one block per colour (as large as that colour's largest sprite) on shelves; every
    /// sprite of a colour uses the block's top-left corner. The texture is DXT1 (8 bytes per 4x4).
    /// </summary>
    static void WriteSheet(string path, Sprite[] sprites)
    {
        // One block per colour, as wide as that colour's widest sprite and as tall as its tallest,
        // each rounded up to a multiple of 4 for DXT1. Tallest blocks are placed first.
        var blocks = sprites.GroupBy(s => s.Rgb)
            .Select(g => (Rgb: g.Key, W: Align4(g.Max(s => s.W)), H: Align4(g.Max(s => s.H))))
            .OrderByDescending(b => b.H).ToList();
        var origin = new Dictionary<uint, (int X, int Y)>();
        // Shelf packing. A block that would pass 2048 pixels opens a new shelf below the tallest
        // block of the current one. x > 0 keeps a block wider than 2048 on an empty shelf.
        // menuSheet1 gives two 420×92 blocks at (0,0) and (420,0), so the sheet is 840×92.
        int x = 0, y = 0, shelf = 0, width = 0;
        foreach (var b in blocks)
        {
            if (x > 0 && x + b.W > 2048)
            {
                y += shelf;
                x = 0;
                shelf = 0;
            }
            origin[b.Rgb] = (x, y);
            x += b.W;
            shelf = Math.Max(shelf, b.H);
            width = Math.Max(width, x);
        }
        int height = y + shelf;

        // One cell per 4×4 pixel block. For 840×92 that is 210 × 23 = 4830 cells and 38640 bytes.
        var grid = new ushort[width / 4 * (height / 4)];
        foreach (var b in blocks)
        {
            var (bx, by) = origin[b.Rgb];
            // Packs 0xRRGGBB into RGB565: top 5 bits of red, top 6 of green, top 5 of blue. White
            // 0xFFFFFF gives 0xFFFF.
            ushort c565 = (ushort)(((b.Rgb >> 19) & 0x1F) << 11 | ((b.Rgb >> 10) & 0x3F) << 5 | ((b.Rgb >> 3) & 0x1F));
            // Fills the cells a colour's block covers, one row of cells at a time. Cells outside
            // every block stay 0, which is black.
            for (int row = by / 4; row < (by + b.H) / 4; row++)
            {
                Array.Fill(grid, c565, row * (width / 4) + bx / 4, b.W / 4);
            }
        }
        // With colour1 and every index at 0, all sixteen texels of a block take colour0, so each
        // block is solid.
        var dxt = new byte[grid.Length * 8];
        for (int i = 0; i < grid.Length; i++)
        {
            BitConverter.TryWriteBytes(dxt.AsSpan(i * 8), grid[i]); // colour0; colour1 and indices stay 0
        }

        var names = new List<string>();
        var rects = new List<(int, int, int, int)>();
        // Every frame gets its own name and a rectangle at its colour block's corner with the
        // sprite's own size, so all frames of a sprite show the same pixels. yes_selected becomes
        // yes_selected_01 to yes_selected_12.
        foreach (var s in sprites)
        {
            for (int f = 1; f <= s.Frames; f++)
            {
                names.Add(s.Frames > 1 ? $"{s.Name}_{f:00}" : s.Name);
                rects.Add((origin[s.Rgb].X, origin[s.Rgb].Y, s.W, s.H));
            }
        }
        // Ids used in the body: 1 the sheet, 2 the texture, 3 the rectangle list. The rectangle
        // reader serves the list's items.
        string[] readers =
        {
            "SpriteSheetRuntime.SpriteSheetReader, Stubs", Reader + "Texture2DReader",
            ListReader("Microsoft.Xna.Framework.Rectangle" + XnaAssembly), Reader + "RectangleReader",
        };
        WriteXnb(path, readers, 0, w =>
        {
            w.Write7BitEncodedInt(1);
            WriteTexture(w, 2, SurfaceDxt1, width, height, dxt);
            WriteRectangles(w, 3, rects);
            // Names follow in the same order as the rectangles, which is how a name finds its
            // rectangle.
            w.Write(names.Count);
            names.ForEach(w.Write);
        });
    }

    /// <summary>
    /// Rounds up to a multiple of 4: 90 becomes 92, 70 becomes 72, and 420 stays 420.
    /// </summary>
    static int Align4(int n) => (n + 3) & ~3;

    static string ListReader(string elementType) => Reader + "ListReader`1[[" + elementType + "]]";

    /// <summary>Rasterizes ASCII 32–126 with stb_truetype into a premultiplied white atlas.</summary>
    static unsafe void WriteFont(string path, int pixels)
    {
        // Scales the font so its height matches the requested pixel size. In stb_truetype descent
        // is negative, so ascent − descent + lineGap is the full line.
        var font = StbTrueType.CreateFont(File.ReadAllBytes(FontFile), 0);
        float scale = StbTrueType.stbtt_ScaleForPixelHeight(font, pixels);
        int ascent, descent, lineGap;
        StbTrueType.stbtt_GetFontVMetrics(font, &ascent, &descent, &lineGap);
        int baseline = (int)Math.Round(ascent * scale);
        int lineSpacing = (int)Math.Round((ascent - descent + lineGap) * scale);

        const int AtlasWidth = 512, Pad = 2;
        var glyphs = new List<(char C, byte[] Alpha, int X, int Y, int W, int H, int X0, int Y0, float Advance)>();
        // Glyphs go left to right in rows of a 512-wide atlas with 2 pixels of padding. A glyph
        // that would cross the right padding starts a new row below the tallest glyph so far.
        int penX = Pad, penY = Pad, rowHeight = 0;
        for (char c = ' '; c <= '~'; c++)
        {
            int advance, bearing, x0, y0, x1, y1;
            StbTrueType.stbtt_GetCodepointHMetrics(font, c, &advance, &bearing);
            StbTrueType.stbtt_GetCodepointBitmapBox(font, c, scale, scale, &x0, &y0, &x1, &y1);
            int w = x1 - x0, h = y1 - y0;
            // At least one byte, so glyphs with an empty box still get a buffer to pin.
            var alpha = new byte[Math.Max(w * h, 1)];
            fixed (byte* p = alpha)
            {
                // The stride equals the glyph width, so rows are tightly packed, as the row * W +
                // col lookup below expects.
                StbTrueType.stbtt_MakeCodepointBitmap(font, p, w, h, w, scale, scale, c);
            }
            if (penX + w + Pad > AtlasWidth)
            {
                penY += rowHeight + Pad;
                penX = Pad;
                rowHeight = 0;
            }
            glyphs.Add((c, alpha, penX, penY, w, h, x0, y0, advance * scale));
            penX += w + Pad;
            rowHeight = Math.Max(rowHeight, h);
        }
        int atlasHeight = penY + rowHeight + Pad;

        // Coverage is copied into all four bytes of each pixel, so colour equals alpha.
        var rgba = new byte[AtlasWidth * atlasHeight * 4];
        foreach (var g in glyphs)
        {
            for (int row = 0; row < g.H; row++)
            {
                for (int col = 0; col < g.W; col++)
                {
                    Array.Fill(rgba, g.Alpha[row * g.W + col], ((g.Y + row) * AtlasWidth + g.X + col) * 4, 4);
                }
            }
        }

        // Ids: 1 the font, 2 the texture, 3 the rectangle lists, 5 the character list, 7 the
        // kerning list.
        string[] readers =
        {
            Reader + "SpriteFontReader", Reader + "Texture2DReader",
            ListReader("Microsoft.Xna.Framework.Rectangle" + XnaAssembly), Reader + "RectangleReader",
            ListReader("System.Char" + CoreAssembly), Reader + "CharReader",
            ListReader("Microsoft.Xna.Framework.Vector3" + XnaAssembly), Reader + "Vector3Reader",
        };
        WriteXnb(path, readers, 0, w =>
        {
            w.Write7BitEncodedInt(1);
            WriteTexture(w, 2, SurfaceColor, AtlasWidth, atlasHeight, rgba);
            // Atlas rectangles, then the cropping rectangles. A glyph's offset from the line top
            // is baseline + y0, where y0 is negative above the baseline: with baseline 30 and y0
            // −22, the glyph starts 8 pixels down.
            WriteRectangles(w, 3, glyphs.Select(g => (g.X, g.Y, g.W, g.H)).ToList());
            WriteRectangles(w, 3, glyphs.Select(g => (0, baseline + g.Y0, g.W, lineSpacing)).ToList());
            // The characters in the same order as both rectangle lists, then the line spacing.
            w.Write7BitEncodedInt(5);
            w.Write(glyphs.Count);
            glyphs.ForEach(g => w.Write(g.C));
            w.Write(lineSpacing);
            w.Write(0f); // spacing
            // One kerning vector per glyph, in the same order.
            w.Write7BitEncodedInt(7);
            w.Write(glyphs.Count);
            foreach (var g in glyphs)
            {
                // Left bearing, width, right bearing: the three add up to the advance.
                w.Write((float)g.X0);
                w.Write((float)g.W);
                w.Write(g.Advance - g.X0 - g.W);
            }
            // The true flag says a default character follows.
            w.Write(true);
            w.Write('?'); // default character
        });
    }

    /// <summary>0.1 s of 16-bit mono 22050 Hz PCM silence.</summary>
    static void WriteSilence(BinaryWriter w)
    {
        // A tenth of a second at 22050 Hz is 2205 samples, or 4410 bytes at two bytes each.
        const int Rate = 22050, Samples = Rate / 10;
        w.Write7BitEncodedInt(1);
        w.Write(18); // WAVEFORMATEX size
        w.Write((short)1); // PCM
        w.Write((short)1); // channels
        w.Write(Rate);
        w.Write(Rate * 2); // bytes per second
        w.Write((short)2); // block align
        w.Write((short)16); // bits per sample
        w.Write((short)0); // extra size
        // The data length in bytes, then the zeroed samples. The loop covers all 2205 samples, and
        // 100 ms equals 2205 / 22050 s.
        w.Write(Samples * 2);
        w.Write(new byte[Samples * 2]);
        w.Write(0); // loop start
        w.Write(Samples); // loop length
        w.Write(100); // duration in ms
    }

    /// <summary>
    /// A box with its bottom at y=0: one bone, one mesh with one part; the vertex buffer
    /// (position, normal), index buffer and BasicEffect follow as shared resources 1–3.
    /// </summary>
    static void WriteModel(string path, Vector3 size, uint rgb)
    {
        var vertices = new List<Vector3>();
        var indices = new List<ushort>();
        Vector3 half = size / 2;
        // For these axis normals, u is the normal's components rotated (x, y, z → y, z, x), which
        // is perpendicular to it, and v completes the frame. For UnitX, u is (0, 0, 1) and v is
        // (0, −1, 0).
        foreach (var n in new[] { Vector3.UnitX, -Vector3.UnitX, Vector3.UnitY, -Vector3.UnitY, Vector3.UnitZ, -Vector3.UnitZ })
        {
            var u = new Vector3(n.Y, n.Z, n.X);
            var v = Vector3.Cross(n, u); // u x v = n, so u then v turns counter-clockwise seen from outside
            // Each vertex adds two entries, a position and a normal, so the vertex number is half
            // the list length.
            int first = vertices.Count / 2;
            foreach (var (s, t) in new[] { (-1, -1), (1, -1), (1, 1), (-1, 1) })
            {
                // Corners at ±1 are scaled by half the size and lifted by half the height, so the
                // box spans y from 0 to size.Y. The gold bar (3, 1.2, 1.5) gives x ±1.5, y 0 to
                // 1.2 and z ±0.75.
                vertices.Add((n + u * s + v * t) * half + new Vector3(0, half.Y, 0));
                vertices.Add(n);
            }
            // Clockwise front faces, as MonoGame's default CullCounterClockwise expects.
            indices.AddRange(new[] { 0, 2, 1, 0, 3, 2 }.Select(i => (ushort)(first + i)));
        }
        // Ids: 1 the model, 2 the strings, 3 the vertex buffer, 5 the index buffer, 6 the effect.
        string[] readers =
        {
            Reader + "ModelReader", Reader + "StringReader", Reader + "VertexBufferReader",
            Reader + "VertexDeclarationReader", Reader + "IndexBufferReader", Reader + "BasicEffectReader",
        };
        WriteXnb(path, readers, 3, w =>
        {
            w.Write7BitEncodedInt(1);
            w.Write(1u); // bones
            w.Write7BitEncodedInt(2);
            w.Write("Root");
            // Identity transform of the root bone, 16 floats.
            foreach (var m in new[] { 1f, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 })
            {
                w.Write(m);
            }
            // Bone references are single bytes: 0 means none and 1 the first bone.
            w.Write((byte)0); // no parent
            w.Write(0u); // no children
            w.Write(1); // meshes
            w.Write7BitEncodedInt(2);
            w.Write("Box");
            w.Write((byte)1); // parent bone: Root
            WriteVector(w, new Vector3(0, half.Y, 0));
            // The sphere sits at the box's middle with half the diagonal as its radius, so it
            // holds every corner. For the gold bar, |(1.5, 0.6, 0.75)| ≈ 1.78.
            w.Write(half.Length()); // bounding sphere
            w.Write7BitEncodedInt(0); // mesh tag
            w.Write(1); // parts
            w.Write(0); // vertex offset
            // Six faces give 24 vertices and 12 triangles.
            w.Write(vertices.Count / 2);
            w.Write(0); // start index
            w.Write(indices.Count / 3);
            w.Write7BitEncodedInt(0); // part tag
            // Shared resources are referenced by 1-based place, with 0 meaning none. They must
            // follow the model in this order.
            w.Write7BitEncodedInt(1); // shared vertex buffer
            w.Write7BitEncodedInt(2); // shared index buffer
            w.Write7BitEncodedInt(3); // shared effect
            w.Write((byte)1); // root bone
            w.Write7BitEncodedInt(0); // model tag

            // Shared resource 1 starts with its reader id. Position and normal are two Vector3
            // values, 24 bytes per vertex.
            w.Write7BitEncodedInt(3);
            w.Write(24); // vertex stride
            w.Write(2); // elements: (offset, format Vector3 = 2, usage, usage index)
            foreach (var (offset, usage) in new[] { (0, 0), (12, 3) }) // Position = 0, Normal = 3
            {
                w.Write(offset);
                w.Write(2);
                w.Write(usage);
                w.Write(0);
            }
            // The vertex count, then each vertex's position and normal, interleaved as the list
            // stores them.
            w.Write(vertices.Count / 2);
            vertices.ForEach(p => WriteVector(w, p));

            // Shared resource 2: 36 indices of 16 bits, 72 bytes.
            w.Write7BitEncodedInt(5);
            w.Write(true); // 16-bit indices
            w.Write(indices.Count * 2);
            indices.ForEach(w.Write);

            // Shared resource 3. Each channel is divided by 255, so 0xFFC700 gives about (1, 0.78,
            // 0).
            w.Write7BitEncodedInt(6);
            w.Write(""); // no texture
            WriteVector(w, new Vector3((rgb >> 16) & 255, (rgb >> 8) & 255, rgb & 255) / 255f); // diffuse
            WriteVector(w, Vector3.Zero); // emissive
            WriteVector(w, Vector3.Zero); // specular
            w.Write(16f); // specular power
            w.Write(1f); // alpha
            w.Write(false); // vertex colours
        });
    }

    /// <summary>
    /// X, Y and Z as three floats. Used for vertices, the sphere centre and the effect's colours.
    /// </summary>
    static void WriteVector(BinaryWriter w, Vector3 v)
    {
        w.Write(v.X);
        w.Write(v.Y);
        w.Write(v.Z);
    }
}
