namespace welsalor {
    using Microsoft.Xna.Framework;

    #if WINDOWS || LINUX
    #elif PSM
    using PSM_Utility;
    using PSM_Entity;
    #elif VITA

    using Vita_Utility;
    using Vita_Entity;

    #elif ANDROID
    using Android_Utility;
    using Android_Entity;
    #endif

    #if WINDOWS || LINUX || PSM
        using Microsoft.Xna.Framework.Content;
        using Microsoft.Xna.Framework.Graphics;
        using Microsoft.Xna.Framework.Input;
        using Microsoft.Xna.Framework.Audio;
    #elif ANDROID
        using Android.App;
        using Android.Content;
        using Android.Views;
        using Android.Widget;
        using Android.OS;
        using Microsoft.Xna.Framework.Content;
        using Microsoft.Xna.Framework.Graphics;
        using Microsoft.Xna.Framework.Input.Touch;
        using Microsoft.Xna.Framework.Audio;
    #elif VITA
        using Sce.PlayStation.Core;
        using Sce.PlayStation.Core.Audio;
        using Sce.PlayStation.Core.Environment;
        using Sce.PlayStation.Core.Graphics;
        using Sce.PlayStation.Core.Imaging;
        using Sce.PlayStation.Core.Input;
        using Sce.PlayStation.HighLevel.GameEngine2D;
        using Sce.PlayStation.HighLevel.GameEngine2D.Base;
    #endif

    public class MonkeyPlayerControl : PlayerControl {

        public const float DEFAULT_SPEED = 3.6f;

        public float RUNSPEED_LEFT_RIGHT = 0;
        public float RUNSPEED_UP_DOWN = 0;

        public MonkeyPlayerControl() {
           RunSpeed = DEFAULT_SPEED;
        }

        public override void MoveUp() {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Up);
            if(!IsButtonLock) {
                if (!Player.CollisionManager.Top)
                    Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveUpRight() {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.UpRight);
            if(!IsButtonLock) {
                if (!Player.CollisionManager.Right)
                    Player.CollisionManager.ChangeCharacterPositionX(RUNSPEED_LEFT_RIGHT);
                if (!Player.CollisionManager.Top)
                    Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveUpLeft() {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.UpLeft);
            if(!IsButtonLock) {
                if (!Player.CollisionManager.Left)
                    Player.CollisionManager.ChangeCharacterPositionX(-RUNSPEED_LEFT_RIGHT);
                if (!Player.CollisionManager.Top)
                    Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveDown() {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Down);
            if(!IsButtonLock) {
                if (!Player.CollisionManager.Bottom)
                    Player.CollisionManager.ChangeCharacterPositionY(RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveDownRight() {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.DownRight);
            if(!IsButtonLock) {
                if (!Player.CollisionManager.Right)
                    Player.CollisionManager.ChangeCharacterPositionX(RUNSPEED_LEFT_RIGHT);
                if (!Player.CollisionManager.Bottom)
                    Player.CollisionManager.ChangeCharacterPositionY(RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveDownLeft() {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.DownLeft);
            if(!IsButtonLock) {
                if (!Player.CollisionManager.Left)
                    Player.CollisionManager.ChangeCharacterPositionX(-RUNSPEED_LEFT_RIGHT);
                if (!Player.CollisionManager.Bottom)
                    Player.CollisionManager.ChangeCharacterPositionY(RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveRight() {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Right);
            if(!IsButtonLock) {
                if (!Player.CollisionManager.Right)
                    Player.CollisionManager.ChangeCharacterPositionX(RUNSPEED_LEFT_RIGHT);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveLeft() {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Left);
            if(!IsButtonLock) {
                if (!Player.CollisionManager.Left)
                    Player.CollisionManager.ChangeCharacterPositionX(-RUNSPEED_LEFT_RIGHT);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void AtRest() {
            Player.PlayerAnimation.SetCurrentRestFrame();
            Player.PlayerAnimation.AtRest = true;
            Player.PlayerAnimation.PlayerState.MoveState = MoveState.Resting;
        }

        /* ------ Direction Pad Controls ------- */

        public override void LeftDirPadPressed() {
        }

        public override void UpDirPadPressed() {
        }

        public override void RightDirPadPressed() {
        }

        public override void DownDirPadPressed() {
        }

        /* ------ Button Controls -------- */

        public override void AButtonPressed() {
            if(!Player.Defense.Active) {
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Kick;
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.KickSpace);
            }
        }

        public override void XButtonPressed() {
            if(!Player.Defense.Active) {
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Punch;
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.PunchSpace);
            }
        }

        public override void BButtonPressed() {
            if(!Player.Defense.Active && Player.PlayerData.Mana >= Player.PlayerData.Special1ManaBurn) {
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special1;
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.Special1FrameSpace);
            }
        }

        public override void YButtonPressed() {
            if(!Player.Defense.Active && Player.PlayerData.Mana >= Player.PlayerData.Special2ManaBurn) {
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special2;
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.Special2FrameSpace);
            }
        }

        public override void LeftBumperPressed() {

            if(Player.PlayerData.Mana >= Player.PlayerData.DefenseManaBurn && !Player.Defense.Active) {
                Player.PlayerData.Mana -= Player.PlayerData.DefenseManaBurn;
                Player.Defense.Initialize();
                Player.Defense.DefenseTexture = Player.PlayerAnimation.DefenseTexture;
                Player.Defense.DisplayRect = Player.PlayerAnimation.DisplayRect;
                Player.Defense.Position = Player.PlayerAnimation.PlayerPosition;
                Player.Defense.Active = true;
                Player.PlayerAnimation.setOpacityColor(0);
                Player.PlayerAnimation.hasCustomShadow = true;
                Player.Defense.setOpacityColor(255);
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.SpecialDefense;
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.DefenseSpace);
            }

        }

        public override void LeftTriggerPressed() {

            if(Player.Defense.Active) {
                Player.PlayerAnimation.setOpacityColor(255);
                Player.Defense.setOpacityColor(0);
                Player.PlayerAnimation.hasCustomShadow = false;
                Player.Defense.Active = false;
                Player.Defense.TimeLeft = 0.0f;
                Player.Defense.TotalDurationElapsed = 0.0f;
                ((MonkeyDefense)Player.Defense).Intensity = 0.2f;
                Player.PlayerAnimation.DefenseEffect.Parameters["Intensity"].SetValue(0.2f);
            }

        }

        public override void RightBumperPressed() {
            if(Player.PlayerData.Mana >= Player.PlayerData.Special3ManaBurn && !Player.Defense.Active) {
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special3;
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.Special3FrameSpace);
            }
        }
    
    }
}
