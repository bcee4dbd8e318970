/*
 * Applies the effects of one player hitting another, with one resolver each for melee strikes,
 * projectiles and defensive counterattacks. Each resolver follows the same path: an optional stun
 * when the defender is not defending, a health loss that is a tenth when defending and full
 * otherwise, a Slayer-mode score transfer, and a knockback handed to KnockBackManager. The
 * knockback map is static state stored by Initialize, so Initialize has to run before any
 * resolver.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
namespace welsalor
{
    /* ClassName: CombatManager
     * Class is responsible for implementing combat formulas between players*/
    public static class CombatManager
    {
        private const int stunConstant = 50;
        private const int meleeDefenseConstant = 7;
        private const int knockBackConstant = 3;
        
        /// <summary>
        /// Shared by every resolver and passed to KnockBackManager; it stays null until Initialize
        /// is called.
        /// </summary>
        private static BattleMap battleMap;

        public static void Initialize(BattleMap map)
        {
            battleMap = map;
        }

        /// <summary>
        /// Damage comes from RawDamage, but the stun length and the knockback strength are read
        /// from the attacker's PlayerData, and the push follows the attacker's facing.
        /// </summary>
        public static void ResolveMeleeAttack(Player Attacker, Player Defender, int RawDamage, int MeleeStunFactor)
        {
            if (Defender.ActiveState == ActiveState.Alive)
            Defender.PlayerAnimation.PlayHitByMeleeFX();

            //Determines if Attackers attack should stun the Defender (i.e. MeleeStunFactor > 0)
            if (Attacker.PlayerData.MeleeStunFactor > 0 && Defender.Defense.Active == false)
            {
                // The stun factor becomes the lock length for MoveLock; a defending defender is
                // never stunned.
                Defender.PlayerAnimation.PlayerState.MoveLock.SetLock(Attacker.PlayerData.MeleeStunFactor);
                Defender.PlayerControl.IsStunned = true;
                Defender.PlayerAnimation.PlayStunnedFX();
            }

            //Alteration of player's health based on whether or not the defender player is defending...amount is based on type of attack
            if (Defender.Defense.Active == true)
                Defender.PlayerData.Health -= (int)(.1f * RawDamage);
            else if (Defender.ActiveState == ActiveState.Alive)
            {
                // A defending defender instead loses a tenth, truncated: 25 raw damage gives
                // (int)2.5 = 2, and anything under 10 gives 0. Only a living, undefended one takes
                // full damage, the hit flag and a full-intensity flash.
                Defender.PlayerData.Health -= RawDamage;
                Defender.CollisionManager.IsHit = true;
                Defender.PlayerAnimation.Intensity = Defender.PlayerAnimation.MaxIntensity;
            }

            // The award needs Slayer mode, a slayer defender, health at or below zero and an
            // ActiveState still Alive; the attacker then gains the defender's whole SlashScore,
            // which is not taken from the defender.
            if (GameProperties.gameType == GameType.Slayer)
            {
                if (Defender.IsSlayer)
                {
                    if (Defender.PlayerData.Health <= 0)
                    {
                        if (Defender.ActiveState == ActiveState.Alive)
                        {
                            Attacker.PlayerStatData.SlashScore += Defender.PlayerStatData.SlashScore;
                        }
                    }
                }
            }

            // Knockback runs last, whatever the defence or alive state, in the attacker's current
            // facing direction.
            KnockBackManager.KnockBackMelee(Attacker.PlayerAnimation.CurrentDirection, Defender, Attacker.PlayerData.MeleeKnockBackFactor, battleMap);
        }

        public static void ResolveProjectileAttack(Player Attacker, Player Defender, Projectile projectile)
        {
            Defender.PlayerAnimation.PlayHitByProjectileFX();

            //Determines if the projectile should stun the Defender (i.e. StunFactor > 0)
            if (projectile.StunFactor > 0 && Defender.Defense.Active == false)
            {
                Defender.PlayerAnimation.PlayerState.MoveLock.SetLock(projectile.StunFactor);
                Defender.PlayerControl.IsStunned = true;
                Defender.PlayerAnimation.PlayStunnedFX();
            }

            //Alteration of player's health based on whether or not the defender player is defending...amount is based on type of attack
            if (Defender.Defense.Active == true)
                Defender.PlayerData.Health -= (int)(.1f * projectile.Damage);
            else if (Defender.ActiveState == ActiveState.Alive)
            {
                // Damage, stun length and the defending tenth all come from the projectile itself,
                // so Damage 30 against a defending player removes 3 health.
                Defender.PlayerData.Health -= projectile.Damage;
                Defender.CollisionManager.IsHit = true;
                Defender.PlayerAnimation.Intensity = Defender.PlayerAnimation.MaxIntensity;
            }

            //Hit count logic
            if (projectile.Damage > 0)
                Attacker.PlayerStatData.Hits += 1;

            if (GameProperties.gameType == GameType.Slayer)
            {
                if (Defender.IsSlayer)
                {
                    if (Defender.PlayerData.Health <= 0)
                    {
                        if (Defender.ActiveState == ActiveState.Alive)
                        {
                            Attacker.PlayerStatData.SlashScore += Defender.PlayerStatData.SlashScore;
                        }
                    }
                }
            }

            // A projectile with zero Damage still plays its hit effect and can stun, but it adds
            // no Hits and causes no knockback.
            if ( projectile.Damage > 0)
            KnockBackManager.KnockBackProjectile(projectile, Defender, battleMap);
        }

        /// <summary>
        /// Damage, stun length and push strength come from the counterattacker's PlayerData; the
        /// Defense passed in only receives the push direction.
        /// </summary>
        public static void ResolveDefensiveAttack(Player DefensiveAttacker, Player Defender, Defense defense)
        {

            //Determines if the defensive attack should stun the Defender (i.e. DefenseStunFactor > 0)
            if (DefensiveAttacker.PlayerData.DefenseStunFactor > 0 && Defender.Defense.Active == false)
            {
                Defender.PlayerAnimation.PlayerState.MoveLock.SetLock(DefensiveAttacker.PlayerData.DefenseStunFactor);
                Defender.PlayerControl.IsStunned = true;
                Defender.PlayerAnimation.PlayStunnedFX();
            }

            //Alteration of player's health based on whether or not the defender player is defending...amount is based on type of attack
            if (Defender.Defense.Active == true)
                Defender.PlayerData.Health -= (int)(.1f * DefensiveAttacker.PlayerData.DefenseDamage);
            else if (Defender.ActiveState == ActiveState.Alive)
            {
                Defender.PlayerData.Health -= DefensiveAttacker.PlayerData.DefenseDamage;
                Defender.CollisionManager.IsHit = true;
                Defender.PlayerAnimation.Intensity = Defender.PlayerAnimation.MaxIntensity;
            }

            // Compares foot positions along X: an attacker at 100 with foot offset 35 (135)
            // against a defender at 200 (235) pushes Right, and equal positions push Left.
            if (DefensiveAttacker.PlayerAnimation.PlayerPosition.X + DefensiveAttacker.PlayerAnimation.FootPosition.X
                < Defender.PlayerAnimation.PlayerPosition.X + Defender.PlayerAnimation.FootPosition.X)
                defense.CurrentDirection = Direction.Right;
            else
                defense.CurrentDirection = Direction.Left;

            KnockBackManager.KnockBackMelee(defense.CurrentDirection, Defender, DefensiveAttacker.PlayerData.DefenseKnockBackFactor, battleMap);

            if (GameProperties.gameType == GameType.Slayer)
            {
                if (Defender.IsSlayer)
                {
                    if (Defender.PlayerData.Health <= 0)
                    {
                        if (Defender.ActiveState == ActiveState.Alive)
                        {
                            DefensiveAttacker.PlayerStatData.SlashScore += Defender.PlayerStatData.SlashScore;
                        }
                    }
                }
            }

            // Clearing DamageActive on the counterattacker's own Defense ends this counterattack's
            // damaging state after one resolved hit.
            DefensiveAttacker.Defense.DamageActive = false;
        }
    }
}
