/*
 * Serializes a PlayerData for the runtime PlayerContentTypeReader as one fixed run of fields:
 * name, combat numbers and then description strings. No length or tag marks a field, so the reader
 * has to consume exactly these fields in this order with the same types. Adding, removing or
 * reordering a write therefore needs the same change in the reader.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using welsalor_data;

namespace welsalor_pipeline
{
    /// <summary>
    /// Writes a PlayerData in the field order of PlayerContentTypeReader.
    /// </summary>
    [ContentTypeWriter]
    public class PlayerDataWriter : ContentTypeWriter<PlayerData>
    {
        #region Write

        protected override void Write(ContentWriter output, PlayerData value)
        {
            // Each Write overload is chosen by the property's static type. Changing a property
            // from int to float, for example, changes the bytes and breaks the reader even though
            // this line stays the same.
            output.Write(value.Name);
            // The numeric stats follow in groups: damage, mana burn, defenses and heal/regen, stun
            // factors, then knock-back factors.
            output.Write(value.Health);
            output.Write(value.Mana);
            output.Write(value.KickDamage);
            output.Write(value.PunchDamage);
            output.Write(value.Special1Damage);
            output.Write(value.Special2Damage);
            output.Write(value.Special3Damage);
            output.Write(value.DefenseDamage);
            output.Write(value.Special1ManaBurn);
            output.Write(value.Special2ManaBurn);
            output.Write(value.Special3ManaBurn);
            output.Write(value.DefenseManaBurn);
            output.Write(value.MeleeDefense);
            output.Write(value.MagicDefense);
            output.Write(value.DefenseHealFactor);
            output.Write(value.ManaRegenFactor);
            output.Write(value.MeleeStunFactor);
            output.Write(value.Special1StunFactor);
            output.Write(value.Special2StunFactor);
            output.Write(value.Special3StunFactor);
            output.Write(value.DefenseStunFactor);
            output.Write(value.MeleeKnockBackFactor);
            output.Write(value.Special1KnockBackFactor);
            output.Write(value.Special2KnockBackFactor);
            output.Write(value.Special3KnockBackFactor);
            output.Write(value.DefenseKnockBackFactor);
            // The seven description strings close the record. Unlike MapDataWriter's foreground
            // path, none is replaced when null, so a null string makes the BinaryWriter string
            // Write throw.
            output.Write(value.Description);
            output.Write(value.Special1Description);
            output.Write(value.Special2Description);
            output.Write(value.Special3Description);
            output.Write(value.DefenseDescription);
            output.Write(value.PunchDescription);
            output.Write(value.KickDescription);
        }

        #endregion

        #region Runtime types

        /// <summary>
        /// These names are resolved by the content loader at runtime, so they must match the reader
        /// and type in the welsalor-data assembly.
        /// </summary>
        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return "welsalor_data.PlayerContentTypeReader, welsalor-data";
        }

        public override string GetRuntimeType(TargetPlatform targetPlatform)
        {
            return "welsalor_data.PlayerData, welsalor-data";
        }

        #endregion
    }
}
