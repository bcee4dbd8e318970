/*
 * Rebuilds a PlayerData from compiled XNA content by reading the name, then twenty-six ints, then
 * seven description strings, strictly in stream order.
 */
using Microsoft.Xna.Framework.Content;

namespace welsalor_data
{
    public class PlayerContentTypeReader : ContentTypeReader<PlayerData>
    {
        protected override PlayerData Read(ContentReader input, PlayerData existingInstance)
        {
            // Any existing instance is ignored, and each call returns a fresh object.
            existingInstance = new PlayerData();
            existingInstance.Name = input.ReadString();
            // Reads carry no tags, so each one takes the next bytes in the stream. Adding,
            // removing or reordering a line here must be matched where the content is written. For
            // example, removing the Mana read would give KickDamage the stored mana value and
            // shift every later field by one.
            existingInstance.Health = input.ReadInt32();
            existingInstance.Mana = input.ReadInt32();
            existingInstance.KickDamage = input.ReadInt32();
            existingInstance.PunchDamage = input.ReadInt32();
            existingInstance.Special1Damage = input.ReadInt32();
            existingInstance.Special2Damage = input.ReadInt32();
            existingInstance.Special3Damage = input.ReadInt32();
            existingInstance.DefenseDamage = input.ReadInt32();
            existingInstance.Special1ManaBurn = input.ReadInt32();
            existingInstance.Special2ManaBurn = input.ReadInt32();
            existingInstance.Special3ManaBurn = input.ReadInt32();
            existingInstance.DefenseManaBurn = input.ReadInt32();
            existingInstance.MeleeDefense = input.ReadInt32();
            existingInstance.MagicDefense = input.ReadInt32();
            existingInstance.DefenseHealFactor = input.ReadInt32();
            existingInstance.ManaRegenFactor = input.ReadInt32();
            existingInstance.MeleeStunFactor = input.ReadInt32();
            existingInstance.Special1StunFactor = input.ReadInt32();
            existingInstance.Special2StunFactor = input.ReadInt32();
            existingInstance.Special3StunFactor = input.ReadInt32();
            existingInstance.DefenseStunFactor = input.ReadInt32();
            existingInstance.MeleeKnockBackFactor = input.ReadInt32();
            existingInstance.Special1KnockBackFactor = input.ReadInt32();
            existingInstance.Special2KnockBackFactor = input.ReadInt32();
            existingInstance.Special3KnockBackFactor = input.ReadInt32();
            existingInstance.DefenseKnockBackFactor = input.ReadInt32();
            // Descriptions come after all the numbers. Punch is read before kick here, the
            // opposite of the damage reads above, so the stream must hold them in that order.
            existingInstance.Description = input.ReadString();
            existingInstance.Special1Description = input.ReadString();
            existingInstance.Special2Description = input.ReadString();
            existingInstance.Special3Description = input.ReadString();
            existingInstance.DefenseDescription = input.ReadString();
            existingInstance.PunchDescription = input.ReadString();
            existingInstance.KickDescription = input.ReadString();

            return existingInstance;
        }
    }
}
