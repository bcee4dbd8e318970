/*
 * Holds a player's name, twenty-six int stats and seven description strings, which
 * PlayerContentTypeReader fills in from compiled content. Each property passes straight through to
 * its field with no range checks, so negative or zero values are stored as given. Clone builds a
 * separate PlayerData with every field copied, so changing the copy's numbers leaves the source
 * untouched.
 */
using System;

namespace welsalor_data
{
    public class PlayerData : ICloneable
    {
        /// <summary>
        /// Health and mana are 0 until the reader or a setter assigns them.
        /// </summary>
        private string name; private int health, mana;
        private int kickDamage, punchDamage;
        /// <summary>
        /// Damage for the three specials and the defense move; kick and punch each have their own
        /// field above.
        /// </summary>
        private int special1Damage, special2Damage, special3Damage, defenseDamage;
        /// <summary>
        /// Mana burn exists only for the specials and defense, not for kick or punch. Nothing in
        /// this class subtracts it from mana.
        /// </summary>
        private int special1ManaBurn, special2ManaBurn, special3ManaBurn, defenseManaBurn;
        /// <summary>
        /// Two defense stats plus the heal and regen factors. This class sets no units or ranges
        /// for them.
        /// </summary>
        private int meleeDefense, magicDefense, defenseHealFactor, manaRegenFactor;

        /// <summary>
        /// Stun and knock-back each have one shared melee value covering both kick and punch, while
        /// each special and the defense move gets its own.
        /// </summary>
        private int meleeStunFactor, special1StunFactor, special2StunFactor, special3StunFactor, defenseStunFactor;
        private int meleeKnockBackFactor, special1KnockBackFactor, special2KnockBackFactor, special3KnockBackFactor, defenseKnockBackFactor;

        /// <summary>
        /// All seven texts are null until assigned.
        /// </summary>
        private string description, special1Description, special2Description, special3Description, defenseDescription, punchDescription, kickDescription;

        /// <summary>
        /// Leaves the ints at 0 and the strings null. The reader and Clone both start from this
        /// state and then overwrite every field.
        /// </summary>
        public PlayerData()
        {

        }

        public string Name { get { return name; } set { name = value; } }
        public int Health { get { return health; } set { health = value; } }
        public int Mana { get { return mana; } set { mana = value; } }
        public int KickDamage { get { return kickDamage; } set { kickDamage = value; } }
        public int PunchDamage { get { return punchDamage; } set { punchDamage = value; } }
        public int Special1Damage { get { return special1Damage; } set { special1Damage = value; } }
        public int Special2Damage { get { return special2Damage; } set { special2Damage = value; } }
        public int Special3Damage { get { return special3Damage; } set { special3Damage = value; } }
        public int DefenseDamage { get { return defenseDamage; } set { defenseDamage = value; } }
        public int Special1ManaBurn { get { return special1ManaBurn; } set { special1ManaBurn = value; } }
        public int Special2ManaBurn { get { return special2ManaBurn; } set { special2ManaBurn = value; } }
        public int Special3ManaBurn { get { return special3ManaBurn; } set { special3ManaBurn = value; } }
        public int DefenseManaBurn { get { return defenseManaBurn; } set { defenseManaBurn = value; } }
        public int MeleeDefense { get { return meleeDefense; } set { meleeDefense = value; } }
        public int MagicDefense { get { return magicDefense; } set { magicDefense = value; } }
        public int DefenseHealFactor { get { return defenseHealFactor; } set { defenseHealFactor = value; } }
        public int ManaRegenFactor { get { return manaRegenFactor; } set { manaRegenFactor = value; } }
        public int MeleeStunFactor { get { return meleeStunFactor; } set { meleeStunFactor = value; } }
        public int Special1StunFactor { get { return special1StunFactor; } set { special1StunFactor = value; } }
        public int Special2StunFactor { get { return special2StunFactor; } set { special2StunFactor = value; } }
        public int Special3StunFactor { get { return special3StunFactor; } set { special3StunFactor = value; } }
        public int DefenseStunFactor { get { return defenseStunFactor; } set { defenseStunFactor = value; } }
        public int MeleeKnockBackFactor { get { return meleeKnockBackFactor; } set { meleeKnockBackFactor = value; } }
        public int Special1KnockBackFactor { get { return special1KnockBackFactor; } set { special1KnockBackFactor = value; } }
        public int Special2KnockBackFactor { get { return special2KnockBackFactor; } set { special2KnockBackFactor = value; } }
        public int Special3KnockBackFactor { get { return special3KnockBackFactor; } set { special3KnockBackFactor = value; } }
        public int DefenseKnockBackFactor { get { return defenseKnockBackFactor; } set { defenseKnockBackFactor = value; } }

        public string Description { get { return description; } set { description = value; } }
        public string Special1Description { get { return special1Description; } set { special1Description = value; } }
        public string Special2Description { get { return special2Description; } set { special2Description = value; } }
        public string Special3Description { get { return special3Description; } set { special3Description = value; } }
        public string DefenseDescription { get { return defenseDescription; } set { defenseDescription = value; } }
        public string PunchDescription { get { return punchDescription; } set { punchDescription = value; } }
        public string KickDescription { get { return kickDescription; } set { kickDescription = value; } }


        /// <summary>
        /// Copies each field through its public getter into a new object. Ints copy by value, and
        /// strings share references, but .NET strings are immutable, so nothing done to the copy
        /// can change the source. ICloneable requires the object return type, so callers cast the
        /// result back to PlayerData.
        /// </summary>
        public object Clone()
        {
            // Any field added to the class must also be copied here, or clones get 0 or null for
            // it.
            PlayerData pd = new PlayerData();
            pd.name = this.Name;
            pd.health = this.Health;
            pd.mana = this.Mana;
            pd.kickDamage = this.KickDamage;
            pd.punchDamage = this.PunchDamage;
            pd.special1Damage = this.Special1Damage;
            pd.special2Damage = this.Special2Damage;
            pd.special3Damage = this.Special3Damage;
            pd.defenseDamage = this.DefenseDamage;
            pd.special1ManaBurn = this.Special1ManaBurn;
            pd.special2ManaBurn = this.Special2ManaBurn;
            pd.special3ManaBurn = this.Special3ManaBurn;
            pd.defenseManaBurn = this.DefenseManaBurn;
            // Magic is copied before melee here, unlike the reader's order. The order doesn't
            // matter because each line sets one independent field.
            pd.magicDefense = this.MagicDefense;
            pd.meleeDefense = this.MeleeDefense;
            pd.defenseHealFactor = this.DefenseHealFactor;
            pd.manaRegenFactor = this.ManaRegenFactor;
            pd.meleeStunFactor = this.MeleeStunFactor;
            pd.special1StunFactor = this.Special1StunFactor;
            pd.special2StunFactor = this.Special2StunFactor;
            pd.special3StunFactor = this.Special3StunFactor;
            pd.defenseStunFactor = this.DefenseStunFactor;
            pd.meleeKnockBackFactor = this.MeleeKnockBackFactor;
            pd.special1KnockBackFactor = this.Special1KnockBackFactor;
            pd.special2KnockBackFactor = this.Special2KnockBackFactor;
            pd.special3KnockBackFactor = this.Special3KnockBackFactor;
            pd.defenseKnockBackFactor = this.DefenseKnockBackFactor;
            pd.description = this.Description;
            pd.special1Description = this.Special1Description;
            pd.special2Description = this.Special2Description;
            pd.special3Description = this.Special3Description;
            pd.defenseDescription = this.DefenseDescription;
            // Kick and punch descriptions are also in the opposite order to the reader, with no
            // effect.
            pd.kickDescription = this.KickDescription;
            pd.punchDescription = this.PunchDescription;

            return pd;
        }
    }
}
