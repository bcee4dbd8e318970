/*
 * Turns a GLSL pixel shader into a compiled MonoGame effect for DesktopGL. The importer loads the
 * raw text. The processor rewrites each float uniform into a slot of one vec4 array and collects
 * sampler names. It then writes an MGFX body: a constant buffer, one pixel shader, the parameters
 * and one technique. Finally it wraps that body in a header carrying a hash of the body bytes.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;

namespace welsalor_pipeline
{
    /// <summary>
    /// Reads a GLSL pixel shader (.glfx) as the source of an effect.
    /// </summary>
    [ContentImporter(".glfx", DisplayName = "GLSL Effect Importer", DefaultProcessor = "GlslEffectProcessor")]
    public class GlslEffectImporter : ContentImporter<EffectContent>
    {
        public override EffectContent Import(string filename, ContentImporterContext context)
        {
            EffectContent content = new EffectContent();
            // The whole file is kept as the effect code. The processor later splits it on
            // newlines.
            content.EffectCode = File.ReadAllText(filename);
            content.Identity = new ContentIdentity(filename);
            return content;
        }
    }

    /// <summary>
    /// Builds an OpenGL (MGFX 10) effect of one pixel-only pass from a GLSL pixel shader,
    /// drawn inside a SpriteBatch. Each "uniform float NAME;" line becomes an effect parameter,
    /// each "uniform sampler2D NAME;" the sprite texture.
    /// </summary>
    [ContentProcessor(DisplayName = "GLSL Effect Processor")]
    public class GlslEffectProcessor : ContentProcessor<EffectContent, CompiledEffectContent>
    {
        #region Process

        public override CompiledEffectContent Process(EffectContent input, ContentProcessorContext context)
        {
            if (context.TargetPlatform != TargetPlatform.DesktopGL)
                throw new InvalidContentException("GLSL effects build for DesktopGL only.", input.Identity);

            List<string> floats = new List<string>();
            List<string> samplers = new List<string>();
            StringBuilder code = new StringBuilder();
            foreach (string line in input.EffectCode.Split('\n'))
            {
                // The whole trimmed line must be a single declaration. A line with an initializer,
                // several names or a trailing comment does not match and passes through unchanged.
                Match match = Regex.Match(line.Trim(), @"^uniform\s+(float|sampler2D)\s+(\w+)\s*;$");
                // A float declaration is dropped and replaced by a macro. For example, "uniform
                // float Time;" then "uniform float Fade;" become ps_uniforms_vec4[0].x and
                // ps_uniforms_vec4[1].x.
                if (match.Success && match.Groups[1].Value == "float")
                {
                    code.AppendLine("#define " + match.Groups[2].Value + " ps_uniforms_vec4[" + floats.Count + "].x");
                    floats.Add(match.Groups[2].Value);
                }
                else
                {
                    if (match.Success)
                        samplers.Add(match.Groups[2].Value);
                    // Sampler lines are kept as written. TrimEnd strips the '\r' left behind when
                    // a CRLF file is split on '\n'.
                    code.AppendLine(line.TrimEnd());
                }
            }
            // The uniform array is declared only when at least one float exists, and it comes
            // before the code that uses the macros.
            string glsl = "#ifdef GL_ES\nprecision mediump float;\nprecision mediump int;\n#endif\n" +
                (floats.Count > 0 ? "uniform vec4 ps_uniforms_vec4[" + floats.Count + "];\n" : "") + code;

            MemoryStream body = new MemoryStream();
            BinaryWriter w = new BinaryWriter(body);
            // constant buffer: one vec4 register a float
            w.Write(floats.Count > 0 ? 1 : 0);
            if (floats.Count > 0)
            {
                w.Write("ps_uniforms_vec4");
                // The buffer size is 16 bytes per float, so three floats give 48. Each float's
                // offset is 16 times its index, so the third sits at 32.
                w.Write((short)(16 * floats.Count));
                w.Write(floats.Count);
                for (int i = 0; i < floats.Count; i++)
                {
                    w.Write(i);
                    w.Write((ushort)(16 * i));
                }
            }
            // the pixel shader
            w.Write(1);
            w.Write(false);
            byte[] glslBytes = Encoding.ASCII.GetBytes(glsl);
            w.Write(glslBytes.Length);
            w.Write(glslBytes);
            w.Write((byte)samplers.Count);
            for (int s = 0; s < samplers.Count; s++)
            {
                w.Write((byte)0);
                w.Write((byte)s);
                w.Write((byte)s);
                w.Write(false);
                w.Write(samplers[s]);
                // Parameter indices for samplers continue after the floats, matching the parameter
                // list written below. With two floats, sampler 0 becomes parameter 2.
                w.Write((byte)(floats.Count + s));
            }
            // This lists constant buffer 0 only when the shader has float uniforms.
            w.Write((byte)(floats.Count > 0 ? 1 : 0));
            if (floats.Count > 0)
                w.Write((byte)0);
            w.Write((byte)0);
            // parameters: the floats (default 1), then a Texture2D a sampler
            w.Write(floats.Count + samplers.Count);
            foreach (string name in floats)
            {
                w.Write((byte)0); w.Write((byte)3); w.Write(name); w.Write(""); w.Write(0);
                // The final 1f is each float parameter's default value.
                w.Write((byte)1); w.Write((byte)1); w.Write(0); w.Write(0); w.Write(1f);
            }
            foreach (string name in samplers)
            {
                w.Write((byte)3); w.Write((byte)7); w.Write(name); w.Write(""); w.Write(0);
                w.Write((byte)0); w.Write((byte)0); w.Write(0); w.Write(0);
            }
            // one technique, one pass with no vertex shader and no states
            w.Write(1); w.Write("SpriteDrawing"); w.Write(0); w.Write(1);
            w.Write("P0"); w.Write(0); w.Write(-1); w.Write(0);
            w.Write(false); w.Write(false); w.Write(false);
            w.Flush();

            // The body is finished first because the header's hash is computed over these exact
            // bytes.
            byte[] bodyBytes = body.ToArray();
            MemoryStream blob = new MemoryStream();
            BinaryWriter b = new BinaryWriter(blob);
            // Layout: magic, version 10, a zero byte, the hash, the body, then the magic again.
            b.Write(Encoding.ASCII.GetBytes("MGFX"));
            b.Write((byte)10);
            b.Write((byte)0);
            b.Write(Hash(bodyBytes));
            b.Write(bodyBytes);
            b.Write(Encoding.ASCII.GetBytes("MGFX"));
            b.Flush();
            context.Logger.LogMessage("GLSL effect: parameters " + string.Join(", ", floats) + "; samplers " + string.Join(", ", samplers));
            return new CompiledEffectContent(blob.ToArray());
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The effect key: FNV-1a of the body, mixed as MonoGame mixes it.
        /// </summary>
        static int Hash(byte[] data)
        {
            // unchecked lets the multiply and shifts wrap modulo 2^32. The cast to int keeps the
            // bits.
            unchecked
            {
                // These are the FNV-1a 32-bit offset basis and prime. For an empty body, only the
                // mixing step changes h.
                uint h = 2166136261;
                foreach (byte d in data)
                    h = (h ^ d) * 16777619;
                h += h << 13; h ^= h >> 7; h += h << 3; h ^= h >> 17; h += h << 5;
                return (int)h;
            }
        }

        #endregion
    }
}
