/*
 * Lets a single player pick a character, a team colour and an arena (which also sets the opponent
 * type), then starts a match against the AI. The constructor creates the character and opponent
 * selectors and attaches their Selected handlers. LoadContent loads textures and character stats
 * and lays every element out one background width (plus 10) to the left of its final spot. Update
 * then slides them right until the overlay arrives, HandleInput changes team, arena, character,
 * state and fade, and Draw renders the result. menuState moves from ChosePlayer to Start through
 * characterSelected and back through OnCancel, and startGame hands the choices to
 * GameLoadingScreen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using welsalor_data;
using Microsoft.Xna.Framework.Input;
namespace welsalor
{
	/// <summary>
	/// The Select screen lets the user to Select between various characters. 
	/// </summary>
	internal class SingleSelectScreen : MenuScreen
	{
		#region Fields

		/// <summary>
		/// Alpha step applied per frame while Y or F is held; the bound checks in HandleInput keep
		/// the byte from wrapping, e.g. 255 falls by 7s to 10 then 3 and stops, and rises again
		/// from 3 to 248 and stops there.
		/// </summary>
		const byte fadeInc = 7;
		/// <summary>
		/// Tint for the overlay pieces; only its alpha changes, in lockstep with TextOpacityColor
		/// and selectGoColor.
		/// </summary>
		Color OpacityColor = new Color(255 /*R channel*/,
									   255 /*G Channel*/,
									   255 /*B Channel*/,
									   255 /*Alpha Channel*/);

		Color TextOpacityColor = Color.LightGray;

		/// <summary>
		/// Message and colour are drawn first in Draw and only then rewritten from menuState, so a
		/// change of state shows one frame later.
		/// </summary>
		String selectGoMessage = "Choose Character";
		Color selectGoColor = new Color(255, 255, 255, 255);
		CharacterSelector charSelect;
		OpponentSelector oppSelect;
		bool drawAButton = true;
		/// <summary>
		/// Area behind the top bar where pauseDark is stretched; it slides with the rest in Update.
		/// </summary>
		Rectangle oppSelectBGRect;
		/// <summary>
		/// Set only when changeProperties is true; otherwise it keeps the enum's default value.
		/// </summary>
		SinglePlayerMenuState menuState;
		

		float yLine = GraphicsData.VPort.TitleSafeArea.Top + 95;
		float xCharPos= 0;
		
		Texture2D     charStripTexture,charBG,
						BlueTeamBG, RedTeamBG, YellowTeamBG, GreenTeamBG,
						YButton, AButton, LeftTrigger, RightTrigger, DirPad;

		// Button Positions
		Vector2 YButtonPos, AButtonPos, LeftTriggerPos, RightTriggerPos, DirPadPos,
			// Text Positions
			HideMapTextPos, SelectStartTextPos, SelectMapTextPos, ArenaTextPos, OpponentTextPos, ChoseTeamTextPos;

		/// <summary>
		/// Indexed by oppSelect.SelectedOpponent; LoadContent fills slots 0 to 6.
		/// </summary>
		Texture2D[] BattleMapPreviews = new Texture2D[8];
		Texture2D InfoBox;
		Vector2 InfoBoxPosition;

		/// <summary>
		/// Indexed by selectedEntry, so the character list entry at index i shows the stats in
		/// playerData[i].
		/// </summary>
		PlayerData[] playerData = new PlayerData[8];

		bool LoadRequested = false;

		Vector2 startMessagePosition = new Vector2(GraphicsData.ScreenCenterPoint.X - 50,GraphicsData.VPort.TitleSafeArea.Bottom-50);
		/// <summary>
		/// Start and current spot of the overlay; Update adds storageMenuSpeed (35) to X on each
		/// call until X reaches MapOverEndX.
		/// </summary>
		Vector2 MapOverStartPosition;
		Vector2 MapOverPosition = new Vector2();
		float MapOverEndX =-40;

		Texture2D CharSelectBGTexture;

		// Storage Device Members
		int storageMenuSpeed = 35;
		Texture2D storageButtonTexture;
		Texture2D storageButtonSelectedTexture;
		
		// Pause Screen members
		Texture2D pauseTexture;
		Texture2D pauseDark;

		/// <summary>
		/// Becomes true once the slide-in has finished, after which Update no longer moves
		/// anything.
		/// </summary>
		bool mapOverLoaded = false;
		
		/// <summary>
		/// Defaults cover the case where no D-pad direction is pressed: the human is Blue and the
		/// AI Red, matching the backgrounds set in LoadContent.
		/// </summary>
		WELSALORCharacterType HumanType = WELSALORCharacterType.Alien, AIType = WELSALORCharacterType.Alien;
		WELSALORTeam HumanTeam = WELSALORTeam.BlueTeamOne, AITeam = WELSALORTeam.RedTeamTwo;
		Texture2D P1TeamColorBG, P2TeamColorBG;

		/// <summary>
		/// Width of one name cell in charStripTexture; the cell for entry i starts at x = 180 * i.
		/// </summary>
		int charWidth; // Width of a character in the intro screen 
		Texture2D charSelected;
		Vector2 selectGo, oppSelectPosition;

		/// <summary>
		/// Offset of the "Locked" label from the top-left of the character box.
		/// </summary>
		Vector2 LockedOffset = new Vector2(15,4);
		Texture2D lockedTexture;

		/// <summary>
		/// When true, selection up/down leaves selectedEntry unchanged. When opponentSelected is
		/// true, the triggers do not change the arena.
		/// </summary>
		bool charLockedIn, opponentSelected = false;
		#endregion

		#region Initialization
		/// <summary>
		/// changeProperties true means a fresh entry to the screen: the theme music plays, the game
		/// type becomes SinglePlayer, the state starts at ChosePlayer, and the entries are
		/// refreshed from the current save slot.
		/// </summary>
		public SingleSelectScreen(bool changeProperties)
		{
			if (changeProperties)
			{
				AudioManager.PlayMusic("Theme");
				GameProperties.gameType = GameType.SinglePlayer;
				menuState = SinglePlayerMenuState.ChosePlayer;
			}

			charSelect = new CharacterSelector();

			oppSelectPosition = new Vector2(GraphicsData.VPort.TitleSafeArea.Left + 70,yLine);
			oppSelect = new OpponentSelector(oppSelectPosition);



			// Get info from our saved players
			if (changeProperties)
			{
				// Runs before the handlers are attached below, so whatever entries it leaves in
				// the lists are the ones that get wired.
				GameHelper.updateOpponentMenuEntries(GameProperties.SaveGameSlot, oppSelect.OpponentMenuEntries);
				GameHelper.updateCharMenuEntries(GameProperties.SaveGameSlot, charSelect.CharMenuEntries);
			}

			for (int i = 0; i < charSelect.CharMenuEntries.Count; i++)
			{
				// characterSelected handles the Selected event of every character entry.
				charSelect.CharMenuEntries[i].Selected +=
						new EventHandler<EventArgs>(characterSelected);
			}
			for (int i = 0; i < oppSelect.OpponentMenuEntries.Count;i++)
			{
				// OpponentSelected has an empty body, so an opponent entry's Selected event has no
				// effect on this screen.
				oppSelect.OpponentMenuEntries[i].Selected +=
						new EventHandler<EventArgs>(OpponentSelected);
			}

			charWidth = 180;
			charLockedIn=false;
		}
		public void OpponentSelected(object sender, EventArgs e) { }
		/// <summary>
		/// Layout here depends on CharSelectBGTexture, InfoBox and YButton already being loaded and
		/// on oppSelect.LoadContent having run, so the loads must come before the positioning code.
		/// </summary>
		public override void LoadContent()
		{
			ContentManager content = ScreenManager.Game.Content;

			charStripTexture = content.Load<Texture2D>("Character\\CharSelectStrip");
			charBG = content.Load<Texture2D>("GUI\\CharSelect\\CharSelectBG");
			charSelected = content.Load<Texture2D>("GUI\\CharSelect\\CharSelectGo");
			BlueTeamBG = content.Load<Texture2D>("GUI\\CharSelect\\BlueTeam");
			RedTeamBG = content.Load<Texture2D>("GUI\\CharSelect\\RedTeam");
			YellowTeamBG = content.Load<Texture2D>("GUI\\CharSelect\\YellowTeam");
			GreenTeamBG = content.Load<Texture2D>("GUI\\CharSelect\\GreenTeam");
			InfoBox = content.Load<Texture2D>("GUI\\CharSelect\\InfoBoxSingle");
			lockedTexture = content.Load<Texture2D>("GUI\\Backgrounds\\charLockedBG");
			
			// Fixed order Alien, Cyborg, Elf, Mage, Monkey, Ninja, NJDevil; the map previews below
			// use the same order.
			playerData[0] = content.Load<PlayerData>("Character\\Alien\\AlienData");
			playerData[1] = content.Load<PlayerData>("Character\\Cyborg\\CyborgData");
			playerData[2] = content.Load<PlayerData>("Character\\Elf\\ElfData");
			playerData[3] = content.Load<PlayerData>("Character\\Mage\\MageData");
			playerData[4] = content.Load<PlayerData>("Character\\Monkey\\MonkeyData");
			playerData[5] = content.Load<PlayerData>("Character\\Ninja\\NinjaData");
			playerData[6] = content.Load<PlayerData>("Character\\NJDevil\\NJDevilData");

			YButton = content.Load<Texture2D>("GUI\\Buttons\\YButton");
			AButton = content.Load<Texture2D>("GUI\\Buttons\\AButton");
			LeftTrigger = content.Load<Texture2D>("GUI\\Buttons\\LeftTrigger");
			RightTrigger = content.Load<Texture2D>("GUI\\Buttons\\RightTrigger");
			
			DirPad = content.Load<Texture2D>("GUI\\Buttons\\DirPad");
			storageButtonTexture = content.Load<Texture2D>("GUI\\Buttons\\MenuButton");
			storageButtonSelectedTexture = content
					   .Load<Texture2D>("GUI\\Buttons\\MenuButtonSelected");

			CharSelectBGTexture = content.Load<Texture2D>("GUI\\Backgrounds\\CharSelectOver");

			pauseTexture = content.Load<Texture2D>("GUI\\Backgrounds\\pauseBG");
			pauseDark = content.Load<Texture2D>("GUI\\Backgrounds\\pauseDarkBG");

			BattleMapPreviews[0] = content.Load<Texture2D>
						(@"Maps\MapTextures\Preview\AlienMapPreview");
			
			BattleMapPreviews[1] = content.Load<Texture2D> 
						(@"Maps\MapTextures\Preview\CyborgMapPreview");
			
			BattleMapPreviews[2] = content.Load<Texture2D> 
						(@"Maps\MapTextures\Preview\ElfMapPreview");

			BattleMapPreviews[3] = content.Load<Texture2D> 
						(@"Maps\MapTextures\Preview\MageMapPreview");

			BattleMapPreviews[4] = content.Load<Texture2D> 
						(@"Maps\MapTextures\Preview\MonkeyMapPreview");

			BattleMapPreviews[5] = content.Load<Texture2D> 
						  (@"Maps\MapTextures\Preview\NinjaMapPreview");

			BattleMapPreviews[6] = content.Load<Texture2D> 
						   (@"Maps\MapTextures\Preview\NJDevilMapPreview");

			//Default these for the first selection
			P1TeamColorBG = BlueTeamBG;
			// These defaults match the initial HumanTeam and AITeam so the first frame shows the
			// right colours before any D-pad input.
			P2TeamColorBG = RedTeamBG;

			

			oppSelect.LoadContent(content);

			

			xCharPos = GraphicsData.VPort.TitleSafeArea.Left +25;
			// The only thing that is really important here is the relative positioning of the 
			// MapOverPosition and the oppSelect positions

			MapOverPosition = new Vector2(-10 - CharSelectBGTexture.Width, GraphicsData.VPort.TitleSafeArea.Top + 15);
			// Both start one background width plus 10 pixels left of x = 0, fully off-screen, e.g.
			// a 1000-pixel background puts X at -1010.
			MapOverStartPosition = new Vector2(-10 - CharSelectBGTexture.Width, GraphicsData.VPort.TitleSafeArea.Top + 15);

			for (int i = 0; i < charSelect.CharMenuEntries.Count; i++)
			{
				// Every character entry gets the same spot, because only the current entry is
				// drawn. This must run before the opponent loop below, since it reads opponent
				// entry 0's unshifted X and applies the offset itself.
				charSelect.CharMenuEntries[i].Position = new Vector2( 
					-10-CharSelectBGTexture.Width+oppSelect.OpponentMenuEntries[0].Position.X, // Lined up with the Opponents entries
					yLine+oppSelect.LockedTexture.Height + 15); // Move it downward a bit
			}
			for (int i = 0; i < oppSelect.OpponentMenuEntries.Count; i++)
			{
				// Applies the same leftward offset to the opponent entries so they keep their
				// place relative to the overlay while sliding.
				oppSelect.OpponentMenuEntries[i].Position = new Vector2(-10 - CharSelectBGTexture.Width + oppSelect.OpponentMenuEntries[i].Position.X,oppSelect.OpponentMenuEntries[i].Position.Y);
			}

			// Moving Right Text and buttons into place
			InfoBoxPosition = new Vector2(oppSelect.OpponentMenuEntries[2].Position.X  +13,
				charSelect.CharMenuEntries[0].Position.Y);
			// Buttons and labels are placed relative to opponent entries 0, 2 and 4, so at least
			// five opponent entries are needed here.
			YButtonPos = new Vector2(oppSelect.OpponentMenuEntries[2].Position.X  +40,MapOverPosition.Y +20);
			AButtonPos = new Vector2(oppSelect.OpponentMenuEntries[2].Position.X  +20,InfoBoxPosition.Y + InfoBox.Height + 10);
			SelectStartTextPos = new Vector2(AButtonPos.X + 80,InfoBoxPosition.Y + InfoBox.Height + 15);

			// Moving Left Text and buttons into place
			LeftTriggerPos = new Vector2(oppSelect.OpponentMenuEntries[0].Position.X  + 5,MapOverPosition.Y +15);
			RightTriggerPos = new Vector2(oppSelect.OpponentMenuEntries[0].Position.X+55, MapOverPosition.Y +15);
			HideMapTextPos = new Vector2(YButtonPos.X + YButton.Width + 15, MapOverPosition.Y + 30);

			//Create the rectangle that defines the background above 
			oppSelectBGRect = new Rectangle((int)MapOverPosition.X, (int)MapOverPosition.Y +5,
				CharSelectBGTexture.Width-10,155);

			SelectMapTextPos = new Vector2(RightTriggerPos.X  + 60, MapOverPosition.Y + 30);
			ArenaTextPos = new Vector2(oppSelect.OpponentMenuEntries[4].Position.X  + 60, MapOverPosition.Y + 15);
			OpponentTextPos = new Vector2(oppSelect.OpponentMenuEntries[4].Position.X  + 60, MapOverPosition.Y + 45);
			
			DirPadPos = new Vector2(oppSelect.OpponentMenuEntries[0].Position.X , InfoBoxPosition.Y + InfoBox.Height + 10);
			ChoseTeamTextPos = new Vector2(oppSelect.OpponentMenuEntries[0].Position.X +50, InfoBoxPosition.Y + InfoBox.Height + 15);
		}

		#endregion
		#region Draw Methods
		/// <summary>
		/// Draw order is back to front: arena preview, top bar, buttons and labels, opponent
		/// entries, character box, then the info box text.
		/// </summary>
		public override void Draw(GameTime gameTime)
		{
			ScreenManager.GraphicsDevice.Clear(Color.Black);	

			SpriteBatch batch = ScreenManager.SpriteBatch;
			batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
			
			// The full-screen preview and the arena name both come from the selected opponent
			// index.
			batch.Draw(BattleMapPreviews[oppSelect.SelectedOpponent], Vector2.Zero, Color.White);
			
			batch.Draw(pauseDark,oppSelectBGRect,Color.White);
			// OverLay the texture of the CharSelect Over
			batch.Draw(CharSelectBGTexture, MapOverPosition,OpacityColor);

			// LeftTrigger
			batch.Draw(LeftTrigger,LeftTriggerPos,Color.White);
			batch.Draw(RightTrigger,RightTriggerPos,Color.White);
			batch.DrawString(Fonts.Griffon14, "Select arena", SelectMapTextPos, Color.White);

			batch.Draw(YButton, YButtonPos, Color.White);			
			batch.DrawString(Fonts.Griffon14, "Hold to view", HideMapTextPos, Color.White);

			// Region Used to draw the the Choose Team Text and Team Colors
			batch.Draw(DirPad, DirPadPos, OpacityColor);
			batch.DrawString(Fonts.Griffon14, "Change color", ChoseTeamTextPos, OpacityColor);
			
			// Draw Information about the selected map
			batch.DrawString(Fonts.Griffon14, "Arena: " + GameProperties.ArenaNames[oppSelect.SelectedOpponent] , ArenaTextPos, Color.White);
			// The opponent index is cast straight to a character type, so arena i is always fought
			// against character type i.
			batch.DrawString(Fonts.Griffon14, "Opponent Type: " + (WELSALORCharacterType)oppSelect.SelectedOpponent, OpponentTextPos, Color.White);
			
			// Region used to draw the Start Selection text and the buttons to start the game
			if(drawAButton)batch.Draw(AButton, AButtonPos, OpacityColor);
			batch.DrawString(Fonts.Griffon18, selectGoMessage, SelectStartTextPos, selectGoColor);
			
			// A locked arena turns the message red by zeroing the green and blue channels and
			// hides the A button; OnSelectEntry makes the same check before starting.
			if (menuState == SinglePlayerMenuState.Start)
			{			
				// Does player have privilege to play on the current map?
				if (oppSelect.OpponentMenuEntries[oppSelect.SelectedOpponent].Unlocked)
				{
					selectGoMessage = "Start game";
					drawAButton = true;
					selectGoColor.B = 255; selectGoColor.G = 255;
				}
				else
				{
					selectGoMessage = "Arena is locked. Pick an open arena";
					drawAButton = false;
					selectGoColor.B = 0; selectGoColor.G = 0;
				}
			}
			else
			{
				selectGoMessage = "Choose Character";
				drawAButton = true;
				selectGoColor.B = 255; selectGoColor.G = 255;
			}

			//Draw Onscreen Text and back ground -----------------------------------------
			// Drawing the Opponents Menu
			for (int i = 0; i < oppSelect.OpponentMenuEntries.Count; i++)
			{
				OpponentMenuEntry oppEntry = oppSelect.OpponentMenuEntries[i];
				bool oppIsActive = IsActive && (i == oppSelect.SelectedOpponent);
				oppEntry.Draw(this, oppIsActive, gameTime,oppSelect.LockedTexture);
			}

			// Draw current character selection
			CharMenuEntry currentEntry = charSelect.CharMenuEntries[selectedEntry];
			// Crops the selected character's name out of the strip, e.g. selectedEntry 2 gives x
			// 360, width 180.
			Rectangle stripRect = new Rectangle(charWidth * selectedEntry, 0, charWidth, charStripTexture.Height);
			Vector2 charBoxPos = new Vector2(currentEntry.Position.X, currentEntry.Position.Y);
			selectGo = new Vector2(currentEntry.Position.X + 9, currentEntry.Position.Y + 275);
			Vector2 charNamePos = new Vector2(currentEntry.Position.X + 30, currentEntry.Position.Y + 60);
			
			// First draw selected character's team color
			batch.Draw(P1TeamColorBG, charBoxPos, OpacityColor);
			
			// Draw the Background for the selected character
			batch.Draw(charBG, charBoxPos, OpacityColor);

			// If the current character is locked, draw it here
			if (!charSelect.CharMenuEntries[selectedEntry].Unlocked)
			{
				// The locked overlay is cropped to charBG's size so it covers exactly the
				// character box.
				batch.Draw(lockedTexture, charBoxPos, new Rectangle(0,0,charBG.Width,charBG.Height), OpacityColor);
				batch.DrawString(Fonts.Griffon14, "Locked",charBoxPos + LockedOffset, OpacityColor);
			}
			
			// Draw the Character Name
			batch.Draw(charStripTexture, charNamePos, stripRect, OpacityColor);
			currentEntry.Draw(this, true, gameTime, OpacityColor);

			// If the player has locked in the character selection, draw the "Gotcha" message
			if (charLockedIn)
				batch.Draw(charSelected, selectGo, OpacityColor);
			
			// Draw the InfoBox and Character Stats
			batch.Draw(InfoBox, InfoBoxPosition, OpacityColor);
			
			// Stat rows land at Y offsets 10, 35, 60, 110, 145, 175, 205 and 240 inside the info
			// box; the extra 5 to 20 pixels space out the special move lines, and the description
			// falls back to an empty string when null.
			const int YText = 10;
			const int XText = 10;
			const short Spacing = 25;

			// HP, MP. Those otta be easy.
			batch.DrawString(Fonts.Griffon14, "Name: " + playerData[selectedEntry].Name,
				new Vector2(InfoBoxPosition.X + XText, InfoBoxPosition.Y + YText), TextOpacityColor);
			
			batch.DrawString(Fonts.Griffon14, "Health Points: " + playerData[selectedEntry].Health,
				new Vector2(InfoBoxPosition.X + XText, InfoBoxPosition.Y + YText + Spacing), TextOpacityColor);
			
			batch.DrawString(Fonts.Griffon14, "Magic Points: " + playerData[selectedEntry].Mana,
				new Vector2(InfoBoxPosition.X + XText, InfoBoxPosition.Y + YText + 2 * Spacing), TextOpacityColor);

			// Specials
			batch.DrawString(Fonts.Griffon18, "Magic Attack Moves ",
				new Vector2(InfoBoxPosition.X + XText, InfoBoxPosition.Y + YText + 4 * Spacing), OpacityColor);

			batch.DrawString(Fonts.Griffon14, "     X  - " + playerData[selectedEntry].Special1Description,
				new Vector2(InfoBoxPosition.X + XText, InfoBoxPosition.Y + YText + 5 * Spacing + 10), TextOpacityColor);
			
			batch.DrawString(Fonts.Griffon14, "     Y  - " + playerData[selectedEntry].Special2Description,
				new Vector2(InfoBoxPosition.X + XText, InfoBoxPosition.Y + YText + 6 * Spacing + 15), TextOpacityColor);
			
			batch.DrawString(Fonts.Griffon14, "     LB - " + playerData[selectedEntry].Special3Description,
				new Vector2(InfoBoxPosition.X + XText, InfoBoxPosition.Y + YText + 7 * Spacing + 20), TextOpacityColor );

			// Character description
			batch.DrawString(Fonts.Griffon14,playerData[selectedEntry].Description??"",
				new Vector2(InfoBoxPosition.X + XText, InfoBoxPosition.Y + YText + 9 * Spacing + 5), TextOpacityColor);

			// Ends the batch that Begin opened with non-premultiplied blending, which the alpha
			// fades rely on.
			batch.End();
		}
		#endregion
		#region Input Handling
		/// <summary>
		/// A locked character is ignored. An unlocked one both locks in the choice and moves the
		/// screen to the Start state.
		/// </summary>
		public void characterSelected(object sender, EventArgs e)
		{
			if (charSelect.CharMenuEntries[selectedEntry].Unlocked)
			{
				charLockedIn = true;
				menuState = SinglePlayerMenuState.Start;
			}
		}
		/// <summary>
		/// entryIndex is not used; the current selectedEntry decides which character entry is
		/// activated.
		/// </summary>
		protected override void OnSelectEntry(int entryIndex)
		{
			if (menuState == SinglePlayerMenuState.ChosePlayer)
			{
				charSelect.CharMenuEntries[selectedEntry].OnSelectEntry();
			}
			else if (menuState == SinglePlayerMenuState.Start)
			{
				// In Start, confirming does nothing while the chosen arena is locked.
				if (oppSelect.OpponentMenuEntries[oppSelect.SelectedOpponent].Unlocked)
					startGame();
			}
		}
		/// <summary>
		/// Handles input for the select screen.
		/// </summary>
		public override void HandleInput()
		{
			// Only the first matching branch runs each frame. Gamepad directions react to a fresh
			// press, while the arrow keys apply on every frame they are held, which gives the same
			// result because each branch only assigns fixed values. The AI stays Red except when
			// the human picks Red.
			if (InputManager.IsGamePadDPadLeftTriggered() || Keyboard.GetState().IsKeyDown(Keys.Left)) 
			{
				HumanTeam = WELSALORTeam.BlueTeamOne;
				AITeam = WELSALORTeam.RedTeamTwo;

				P1TeamColorBG = BlueTeamBG;
				P2TeamColorBG = RedTeamBG;
			}
			else if (InputManager.IsGamePadDPadRightTriggered() || Keyboard.GetState().IsKeyDown(Keys.Right)) 
			{
				HumanTeam = WELSALORTeam.RedTeamTwo;
				AITeam = WELSALORTeam.BlueTeamOne;

				P1TeamColorBG = RedTeamBG;
				P2TeamColorBG = BlueTeamBG;
			}
			else if (InputManager.IsGamePadDPadUpTriggered() || Keyboard.GetState().IsKeyDown(Keys.Up)) 
			{
				HumanTeam = WELSALORTeam.GreenTeamThree;
				AITeam = WELSALORTeam.RedTeamTwo;

				P1TeamColorBG = GreenTeamBG;
				P2TeamColorBG = RedTeamBG;
			}
			else if (InputManager.IsGamePadDPadDownTriggered() || Keyboard.GetState().IsKeyDown(Keys.Down)) 
			{
				HumanTeam = WELSALORTeam.YellowTeamFour;
				AITeam = WELSALORTeam.RedTeamTwo;

				P1TeamColorBG = YellowTeamBG;
				P2TeamColorBG = RedTeamBG;
			}

			#region Check for Left/Right Triggers 

			// Chose Left Map
			if (InputManager.IsGamePadLeftTriggerTriggered()
				|| InputManager.IsKeyTriggered(Keys.L))
			{
				// Wraps around, e.g. with seven arenas index 0 goes to 6. The cue plays even when
				// the index does not change.
				AudioManager.PlayCue("menu-move");
				if(!opponentSelected) oppSelect.SelectedOpponent--;
				if (oppSelect.SelectedOpponent < 0)
					oppSelect.SelectedOpponent = oppSelect.OpponentMenuEntries.Count - 1;
			}
			// Chose Right Map
			else if (InputManager.IsGamePadRightTriggerTriggered()
				|| InputManager.IsKeyTriggered(Keys.R))
			{
				AudioManager.PlayCue("menu-move");
				if(!opponentSelected)oppSelect.SelectedOpponent++;
				if (oppSelect.SelectedOpponent >= oppSelect.OpponentMenuEntries.Count)
					oppSelect.SelectedOpponent = 0;
			}
			#endregion

			#region Check for Up/Down Inputs (Select Character)
			// Move up
			if (InputManager.IsGamePadLeftStickUpTriggered()
				|| InputManager.IsKeyTriggered(Keys.NumPad8))
			{
				// Character browsing works only in ChosePlayer. Arena cycling above works in
				// either state, so the arena can change after locking in, and Draw rechecks its
				// lock each frame.
				if (menuState == SinglePlayerMenuState.ChosePlayer)
				{
					AudioManager.PlayCue("menu-move");
					if(!charLockedIn)selectedEntry--;
					if (selectedEntry < 0)
						selectedEntry = charSelect.CharMenuEntries.Count - 1;
				}
			}
			// Move down
			if (InputManager.IsGamePadLeftStickDownTriggered()
				|| InputManager.IsKeyTriggered(Keys.NumPad2))
			{
				if (menuState == SinglePlayerMenuState.ChosePlayer)
				{
					AudioManager.PlayCue("menu-move");
					if(!charLockedIn)selectedEntry++;
					if (selectedEntry >= charSelect.CharMenuEntries.Count)
						selectedEntry = 0;
				}
			}

			#endregion

			#region Check for User Negotiation
			// Ok takes priority over Back or ExitGame when both trigger in the same frame.
			if (InputManager.IsActionTriggered(InputManager.Action.Ok))
			{
				OnSelectEntry(selectedEntry);
			}
			// Back one screen
			else if (InputManager.IsActionTriggered(InputManager.Action.Back)
				|| InputManager.IsActionTriggered(InputManager.Action.ExitGame))
			{
				OnCancel();
			}
			#endregion

			#region Check for Moving and Opponent Asethetics

			// Fade the confirmation boxes in and out
			if (InputManager.IsGamePadYPressed()
				|| Keyboard.GetState().IsKeyDown(Keys.F))
			{

				// Holding Y or F fades the overlay and its text toward transparent to show the
				// arena preview; releasing it brings them back.
				if (OpacityColor.A > fadeInc) {OpacityColor.A -= fadeInc; TextOpacityColor.A -= fadeInc; selectGoColor.A -= fadeInc;}
			}
			else if (OpacityColor.A < (255 - fadeInc)) { OpacityColor.A += fadeInc; TextOpacityColor.A += fadeInc; selectGoColor.A += fadeInc; }
			#endregion
		}
		#endregion

		#region Update
		/// <summary>
		/// AIType is re-derived from the arena index on every update, so it always follows the
		/// current arena.
		/// </summary>
		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			AIType = (WELSALORCharacterType)oppSelect.SelectedOpponent;

			// Update the CharSelect background if we've switched onto the menu
			if (!mapOverLoaded)
			{
				// Everything moves by the same amount so the layout from LoadContent is kept. The
				// speed is per call, not per elapsed time, e.g. a 1000-pixel background starts at
				// -1010 and reaches -30 after 28 updates.
				MapOverPosition.X += storageMenuSpeed;

				// Moving Right Text and buttons into place
				InfoBoxPosition.X += storageMenuSpeed;
				
				oppSelectBGRect.X += storageMenuSpeed;
				YButtonPos.X += storageMenuSpeed;
				LeftTriggerPos.X += storageMenuSpeed;
				RightTriggerPos.X += storageMenuSpeed;
				HideMapTextPos.X += storageMenuSpeed;
				SelectMapTextPos.X += storageMenuSpeed;
				AButtonPos.X += storageMenuSpeed;
				SelectStartTextPos.X += storageMenuSpeed;
				
				ArenaTextPos.X += storageMenuSpeed;
				OpponentTextPos.X += storageMenuSpeed;

				DirPadPos.X += storageMenuSpeed;
				ChoseTeamTextPos.X += storageMenuSpeed;
				for (int i = 0; i < charSelect.CharMenuEntries.Count; i++)
				{
					charSelect.CharMenuEntries[i].Position = new Vector2(
						charSelect.CharMenuEntries[i].Position.X + storageMenuSpeed,
						charSelect.CharMenuEntries[i].Position.Y);
				}
				for (int i = 0; i < oppSelect.OpponentMenuEntries.Count; i++)
				{
					oppSelect.OpponentMenuEntries[i].Position = new Vector2(oppSelect.OpponentMenuEntries[i].Position.X + storageMenuSpeed, oppSelect.OpponentMenuEntries[i].Position.Y);
				}
				// Checked after the move, so the overlay can stop up to 34 pixels past -40.
				if (MapOverPosition.X >= MapOverEndX) mapOverLoaded = true;
			}

			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
		}
		#endregion

		#region Exit Methods
		/// <summary>
		/// When the user cancels the Character Select screen, go back to the main menu screen.
		/// </summary>
		protected override void OnCancel()
		{
			// If we're browsing the character, go back to the character selection
			if (menuState == SinglePlayerMenuState.ChosePlayer)
			{
				// Back first releases a locked-in character; only with nothing locked in does it
				// leave to the main menu.
				if (!charLockedIn)
				{
					// The main menu is queued through the loading screen before this screen exits.
					GameLoadingScreen.LoadMenuScreen(ScreenManager,
							new MainMenuScreen());
					ExitScreen();
				}
				else
				{
					charLockedIn = false;
				}
			}
			else if (menuState == SinglePlayerMenuState.Start)
			{
				// From Start, Back returns to character browsing and clears the lock-in in one
				// step.
				menuState = SinglePlayerMenuState.ChosePlayer;
				charLockedIn = false;
			}
		}
		/// <summary>
		/// Starts the game with the selected character.
		/// </summary>
		public void startGame()
		{
			// The human's type comes from the entry's CharType, while the AI type and arena come
			// from the opponent index.
			HumanType = charSelect.CharMenuEntries[selectedEntry].CharType;
			// Create the game state.
			createGame();

		}

		/// <summary>
		/// Passes the team, type and controller choices and the arena cast from the opponent index;
		/// this screen keeps no state after the call.
		/// </summary>
		public void createGame()
		{

			GameLoadingScreen.LoadSinglePlayerGame(ScreenManager, 
					HumanType, AIType, HumanTeam, AITeam,InputManager.controllingPlayer, (Arena)oppSelect.SelectedOpponent);
		}
		#endregion
	}
}
