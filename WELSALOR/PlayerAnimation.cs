using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace welsalor
{
    /// <summary>
    /// PlayerAnimation class
    /// player animation module includes
    /// * ground state ( rest, walk)
    /// * melee attack (kick, punch)
    /// * defense (normal sheild, special defense)
    /// * hit (knock back by melee, knock back by projectile, kncok down)
    /// * specials1, 2, 3 
    /// </summary>
    public class PlayerAnimation
    {
        /// <summary>
        /// This is player reference. player has player animtion in the member data
        /// This reference is used for animation updateing
        /// </summary>
        public Player PlayerRef;
        
        /// <summary>
        /// hit effect when this player is hit by enemy
        /// </summary>
        public Effect HitEffect;           

        /// <summary>
        /// defense effect of this player
        /// </summary>
        public Effect DefenseEffect;  

        /// <summary>
        /// used in initialization
        /// </summary>
        public void init()
        {
            // Rest must be loaded before this; otherwise CurrentFrame stays null and DisplayWidth
            // throws.
            CurrentFrame = Rest;
            
        }
        
        /// <summary>
        /// Animation frame currently displayed (for defense)
        /// </summary>
        public int currentFrameCount;


        /// <summary>
        /// player team color string like "Blue" or "Red"
        /// </summary>
        private string teamColor;

        /// <summary>
        /// Team getter and setter
        /// </summary>
        public string TeamColor
        {
            get { return teamColor; }
            set { teamColor = value; }

        }

        /// <summary>
        /// Ground state
        /// </summary>
        public int walkFrameSize;  // segment width of each frame
        public int WalkFrames;     // number of frames
        public int WalkFrameSpace; // space between frame
        public int RestFrames;     // number of frames
        public int RestFrameSpace; // space between frame        
        
        public Rectangle WalkDisplayRect;
        public Rectangle RestDisplayRect;
        
        /// <summary>
        /// KnockDown state
        /// </summary>
        public int KnockDownFrames;     // number of frames
        public int KnockDownSpace; // space between frame        
        public Rectangle KnockDownRect;

        /// <summary>
        /// Defense state
        /// </summary>
        protected int DefenseFrames;     // number of frames
        protected int DefenseFrameSpace; // space between frame 
        protected Rectangle DefenseRect;

        /// <summary>
        /// Melee attack state
        /// </summary>
        public int KickFrameSpace; // space between frame 
        public Rectangle KickRect;

        public int PunchFrameSpace; // space between frame 
        public Rectangle PunchRect;

        /// <summary>
        /// Special attacks state
        /// </summary>
        public int Special1FrameSpace; // space between frame 
        public Rectangle Special1Rect;

        public int Special2FrameSpace; // space between frame 
        public Rectangle Special2Rect;

        public int Special3FrameSpace; // space between frame 
        public Rectangle Special3Rect;

        /// <summary>
        /// getter, setter
        /// </summary>
        public int RestSpace
        {
            // RestSpace and RestFrameSpace read and write the same field; the other Space
            // properties below work the same way.
            get { return RestFrameSpace; }
            set { RestFrameSpace = value; }
        }
        public int WalkSpace
        {
            get { return WalkFrameSpace; }
            set { WalkFrameSpace = value; }
        }
        public int DefenseSpace
        {
            get { return DefenseFrameSpace; }
            set { DefenseFrameSpace = value; }
        }
        public int KickSpace
        {
            get { return KickFrameSpace; }
            set { KickFrameSpace = value; }
        }
        public int PunchSpace
        {
            get { return PunchFrameSpace; }
            set { PunchFrameSpace = value; }
        }


        /// <summary>
        /// Max value of Intensity
        /// this value will be used when Vix hit opponent
        /// </summary>
        public float MaxIntensity = 1.8f;

        /// <summary>
        /// Blur intensity between 1f ~ 2f
        /// MaxIntensity step downs until it becomes 1f
        /// </summary>
        public float Intensity = 1.0f;

        /// <summary>
        /// Stunned animatin and display information
        /// </summary>
        public Rectangle StunnedRect = new Rectangle(0, 0, 50, 40);
        /// <summary>
        /// Stun strip: 3 frames, each StunnedRect.Width wide, advanced every 150 ms.
        /// </summary>
        private int stunFrames = 3;
        private float stunTimeAni = 150f;

        /// <summary>
        /// Milliseconds collected since the last stun frame step.
        /// </summary>
        private float ElapsedTime = 0;
        private int frameCount = 0;
        
        /// <summary>
        /// player state
        /// there are 6 states
        /// * WalkForward
        /// * WalkBackward
        /// * Resting
        /// * Kick
        /// * Punch
        /// * HitOnGround
        /// </summary>
        private PlayerState playerState;

        /// <summary>
        /// the current frame in ground state : rest, walk
        /// </summary>
        private Texture2D currentFrame;

        /// <summary>
        /// the frame index of the current animation 
        /// ex) 5 of 16
        /// </summary>
        private int currentFrameIndex;

        /// <summary>
        /// Current space between frames
        /// </summary>
        private int frameSpace;
        private int meleeAttackFrame;

        private Vector2 currentTile;
        private Vector2 playerPosition;
        private Vector2 screenPosition; 
        private float centerPositionOffsetY;
        private Vector2 footPosition;
        private Vector2 stunnedPosition = new Vector2();

        /// <summary>
        /// Character's shadow displayment variables
        /// </summary>
        protected Rectangle shadowDisplayRect;
        public Texture2D ShadowTexture;
        protected Vector2 shadowPositionOffset = new Vector2(0, 0);
        public bool hasCustomShadow = false;

        public PlayerState PlayerState
        {
            set { playerState = value; }
            get { return playerState; }
        }


        public Texture2D Rest;
        public Texture2D Walk;

        protected Texture2D Kick;
        protected Texture2D Punch;
        public Texture2D KnockDown;
        
        protected Texture2D Special1;
        protected Texture2D Special2;
        protected Texture2D Special3;

        protected Texture2D SpecialDefense;

        public Texture2D Projectile1;
        public Texture2D Projectile2;
        public Texture2D Projectile3;

        public Texture2D DefenseTexture;
        public Texture2D StunnedTexture;
        public Vector2 StunnedOffset;

        /// <summary>
        /// current frame getter and setter
        /// </summary>
        public Texture2D CurrentFrame
        {
            set { currentFrame = value; }
            get { return currentFrame; }
        }
        
        /// <summary>
        /// frame index getter and setter
        /// </summary>
        public int CurrentFrameIndex
        {
            set { currentFrameIndex = value; }
            get { return currentFrameIndex; }
        }

        /// <summary>
        /// frame space getter and setter
        /// </summary>
        public int FrameSpace
        {
            set { frameSpace = value; }
            get { return frameSpace; }
        }
        public int MeleeAttackFrame
        {
            set { meleeAttackFrame = value; }
            get { return meleeAttackFrame; }
        }
        public int CurrentFrameCount
        {
            set { currentFrameCount = value; }
            get { return currentFrameCount; }
        }

        /// <summary>
        /// The float Color constructor clamps each channel to 0..1, so these values give opaque
        /// white (255, 255, 255, 255).
        /// </summary>
        private Color opacityColor = new Color( 255f, 255f, 255f, 1f );
        private Color customDrawColor = new Color( 255f, 255f, 255f, 1f );

        /// <summary>
        /// current opacity which will be applied to current image
        /// </summary>
        public Color OpacityColor
        {
            get { return opacityColor; }
            set { opacityColor = value; }
        }
        public Color CustomDrawColor
        {
            get { return customDrawColor; }
            set { customDrawColor = value; }
        }

        public void setOpacityColor( byte opacity )
        {
            // Changes only alpha; the colour channels stay as they are.
            this.opacityColor.A = opacity;
        }

        /// <summary>
        /// Empty hooks; subclasses choose the walk and rest frames for a direction.
        /// </summary>
        public virtual void SetCurrentWalkFrame( Direction move )
        {
           
        }
        public virtual void SetCurrentRestFrame( Direction move )
        {

        }

        public virtual void SetCurrentRestFrame()
        {

        }

        /// <summary>
        /// current tile info getter and setter
        /// </summary>
        public Vector2 CurrentTile
        {
            set { currentTile = value; }
            get { return currentTile; }
        }
        /// <summary>
        /// Write-only; sets one component and leaves the other as it was.
        /// </summary>
        public int CurrentTileX
        {
            set { currentTile.X = value; }
        }
        public int CurrentTileY
        {
            set { currentTile.Y = value; }
        }

        /// <summary>
        /// current scale info getter and setter
        /// </summary>
        private float scale = 1f;
        public float Scale
        {
            set { scale = value; }
            get { return scale; }
        }

        /// <summary>
        /// current player position info getter and setter
        /// </summary>
        public Vector2 PlayerPosition
        {
            set { playerPosition = value; }
            get { return playerPosition; }
        }
        public float PlayerPositionX
        {
            set { playerPosition.X = value; }
            get { return playerPosition.X; }
        }
        public float PlayerPositionY
        {
            set { playerPosition.Y = value; }
            get { return playerPosition.Y; }
        }

        /// <summary>
        /// current player screen position info getter and setter
        /// </summary>
        public Vector2 ScreenPosition
        {
            set { screenPosition = value; }
            get { return screenPosition; }
        }
        public float ScreenPositionX
        {
            set { screenPosition.X = value; }
            get { return screenPosition.X; }
        }
        public float ScreenPositionY
        {
            set { screenPosition.Y = value; }
            get { return screenPosition.Y; }
        }

        public float CenterPositionOffsetY
        {
            set { centerPositionOffsetY = value; }
            get { return centerPositionOffsetY; }
        }

        /// <summary>
        /// current foot position getter and setter
        /// </summary>
        public Vector2 FootPosition
        {
            set { footPosition = value; }
            get { return footPosition; }
        }
        public Vector2 StunnedPosition
        {
            set { stunnedPosition = value; }
            get { return stunnedPosition; }
        }
        public float FootPositionX
        {
            set { footPosition.X = value; }
            get { return footPosition.X; }
        }

        /// <summary>
        /// shadow getter and setter
        /// </summary>
        public Rectangle ShadowDisplayRect
        {
            get { return shadowDisplayRect; }
            set { shadowDisplayRect = value; }
        }

        public Vector2 ShadowPositionOffset
        {
            get { return shadowPositionOffset; }
            set { shadowPositionOffset = value; }
        }


        public float FootPositionY
        {
            set { footPosition.Y = value; }
            get { return footPosition.Y; }
        }

        /// <summary>
        /// direction information
        /// </summary>
        public Direction lastDirection;
        /// <summary>
        /// Read-only here, but the public field above can still be written directly.
        /// </summary>
        public Direction LastDirection
        {
            get { return lastDirection; }
        }
        public Direction currentDirection;
        public Direction CurrentDirection
        {
            set { currentDirection = value; }
            get { return currentDirection; }
        }
        public float DisplayWidth
        {
            get
            {
                // Width of the whole current texture, not of one frame. Needs CurrentFrame set, so
                // init or a subclass must have run first.
                return this.currentFrame.Width;
            }
        }

        /// <summary>
        /// display rect getter and setter
        /// </summary>
        private Rectangle displayRect;
        public Rectangle DisplayRect
        {
            set { displayRect = value; }
            get { return displayRect; }
        }
        public int DisplayRectX
        {
            set { displayRect.X = value; }
        }
        public int DisplayRectY
        {
            set { displayRect.Y = value; }
        }


        public bool DrawColorOverlay
        {
            get { return drawColorOverlay; }
            set { drawColorOverlay = value;}
        }
        protected bool drawColorOverlay = false;

        private bool atRest = true;
        public bool AtRest
        {
            get { return atRest; }
            set { atRest = value; }
        }
        
        public virtual void LoadContent( ContentManager c )
        {
            this.HitEffect = c.Load<Effect>("Effects\\BrightBlur");
            // Sends the starting Intensity to the shader; the effect must declare an Intensity
            // parameter.
            this.HitEffect.Parameters["Intensity"].SetValue(this.Intensity);
        }

        public virtual void UnloadContent()
        {
        }

        public virtual void UpdateFrame( GameTime gameTime )
        {
            // Milliseconds is only the millisecond part of the elapsed TimeSpan (0 to 999). It
            // matches the full elapsed time only for steps under one second.
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            // Subtracting the step instead of resetting keeps the remainder. For example, 160 ms
            // collected against a 150 ms step leaves 10 ms toward the next frame. At most one
            // frame advances per update, however much time has passed.
            if (ElapsedTime > stunTimeAni)
            {
                frameCount++;
                ElapsedTime -= stunTimeAni;
                frameCount = frameCount % stunFrames;
                // Frames cycle 0, 1, 2, so with a 50-pixel width the source X goes 0, 50, 100 and
                // back to 0.
                StunnedRect.X = (StunnedRect.Width) * frameCount;
            }

            // Determine movement of Stunned animation
            this.stunnedPosition.X = this.ScreenPosition.X + this.StunnedOffset.X;
            this.stunnedPosition.Y = this.ScreenPosition.Y + this.StunnedOffset.Y;

            // Slayers skip the blur decay, so their Intensity and IsHit flag stay as set
            // elsewhere.
            if (!this.PlayerRef.IsSlayer)
            {
                if (this.Intensity > 1f)
                {
                    // Steps the blur down by 0.2 per update. Starting at MaxIntensity 1.8, it
                    // takes about four updates to reach 1, give or take one from float rounding.
                    this.Intensity -= 0.2f;
                    this.HitEffect.Parameters["Intensity"].SetValue(this.Intensity);
                }
                else
                {
                    // The hit flag is cleared only once the blur is back down, so it lasts as long
                    // as the flash.
                    this.PlayerRef.CollisionManager.IsHit = false;
                }
            }
        }

        /// <summary>
        /// draw custom flag. if this is flase, no custome player drawing
        /// </summary>
        public bool DrawCustom
        {
            get { return this.drawCustom; }
            set { this.drawCustom = value; }
        }
        private bool drawCustom = false;
        /// <summary>
        /// Does nothing by default; subclasses override it to draw extra sprites.
        /// </summary>
        public virtual void DrawCustomSprites( SpriteBatch spriteBatch, BattleMap battleMap )
        {

        }
        
        /// <summary>
        /// update player position depending on current direction and rate in this frame
        /// </summary>
        /// <param name="rate">player moving speed</param>
        public void UpdatePosition( int rate )
        {
            // Each axis moves only if the collision manager reports that side unblocked, so a
            // diagonal into a wall still slides along the free axis. Positive Y is down. Diagonals
            // move the full rate on both axes, about 1.41 times the straight-line distance. Any
            // direction not listed leaves the player still.
            switch (this.currentDirection)
            {
                case Direction.Down:

                    if (!PlayerRef.CollisionManager.Bottom)
                        PlayerRef.CollisionManager.ChangeCharacterPositionY( rate );

                    break;
                case Direction.DownRight:

                    if (!PlayerRef.CollisionManager.Bottom)
                        PlayerRef.CollisionManager.ChangeCharacterPositionY( rate );

                    if (!PlayerRef.CollisionManager.Right)
                        PlayerRef.CollisionManager.ChangeCharacterPositionX( rate );

                    break;
                case Direction.Right:

                    if (!PlayerRef.CollisionManager.Right)
                        PlayerRef.CollisionManager.ChangeCharacterPositionX( rate );

                    break;
                case Direction.UpRight:

                    if (!PlayerRef.CollisionManager.Top)
                        PlayerRef.CollisionManager.ChangeCharacterPositionY( -rate );

                    if (!PlayerRef.CollisionManager.Right)
                        PlayerRef.CollisionManager.ChangeCharacterPositionX( rate );
                    
                    break;
                case Direction.Up:

                    if (!PlayerRef.CollisionManager.Top)
                        PlayerRef.CollisionManager.ChangeCharacterPositionY( -rate );

                    break;
                case Direction.UpLeft:

                    if (!PlayerRef.CollisionManager.Top)
                        PlayerRef.CollisionManager.ChangeCharacterPositionY( -rate );

                    if (!PlayerRef.CollisionManager.Left)
                        PlayerRef.CollisionManager.ChangeCharacterPositionX( -rate );

                    break;
                case Direction.Left:

                    if (!PlayerRef.CollisionManager.Left)
                        PlayerRef.CollisionManager.ChangeCharacterPositionX( -rate );

                    break;
                case Direction.DownLeft:

                    if (!PlayerRef.CollisionManager.Bottom )
                        PlayerRef.CollisionManager.ChangeCharacterPositionY( rate );

                    if (!PlayerRef.CollisionManager.Left)
                        PlayerRef.CollisionManager.ChangeCharacterPositionX( -rate );

                    break;
            }
        }

        /// <summary>
        /// draw player animation
        /// </summary>
        /// <param name="spriteBatch">display buffer</param>
        /// <param name="gameTime">current game time</param>
        public void DrawPlayer( SpriteBatch spriteBatch, GameTime gameTime )
        {

        }

        #region VisualFX
        /// <summary>
        /// A visual effect for when the player is hit by a melee attack
        /// </summary>
        public virtual void PlayHitByMeleeFX()
        { 
        }

        /// <summary>
        /// A visual effect for when the player is hit by a projectile
        /// </summary>
        public virtual void PlayHitByProjectileFX()
        {
        }

        /// <summary>
        /// Empty by default, like the hit effects above; subclasses supply the stun visual.
        /// </summary>
        public virtual void PlayStunnedFX()
        {
        }
        #endregion

    }
}
