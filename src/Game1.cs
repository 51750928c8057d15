/*
 * Runs the client game loop. Initialize starts sound, reads the language and server config files,
 * opens a TCP connection, sends an MD5 hash and applies fullscreen and resolution switches from
 * the command line. Each Update reads keyboard and mouse to move, turn and jump the player, zoom
 * and orbit the camera and edit a chat line. It then sends the player position every few seconds
 * and appends any received text to ServerChatLog. Draw renders the player and ground with that
 * camera and writes position, clock, chat line and ServerChatLog as text. The stream inOut is
 * shared by all network code and stays null when connecting fails.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System.Net.NetworkInformation;
using System.Net.Sockets;

using System.IO;
using System.Security;

namespace MMORPGEngine
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// LastKey holds the last text appended to the chat line, so a held key is not repeated
        /// until ChatBoxWaitTime runs out.
        /// </summary>
        string Language                                   = "de",
               LastKey;
        
        
        //--- Liste Files/Daten
        List<string> LanguageFileLinien                   = new List<string>();

        //--- Grafikstuff
        GraphicsDeviceManager graphics;
        ContentManager        content;

        //---
        GraphicsDevice        device;
        KeyboardState         oldState;
        MouseState            oldMouseState;

        //--- Sprite
        SpriteBatch           Sprite;
        SpriteFont            Arial;
        SpriteBatch           ChatBoxBGSprite;

        //--- Englisch/Deutsch läd die entsprechenden
        StreamReader          LangFileContent;
        string                LangFileContentLine;

        //--- Dictionary (Liste)
        Dictionary<string, Dictionary<string, string>> MeinXMLSpachFile = new Dictionary<string, Dictionary<string, string>>();
    
        //---  Client Zeugs
        bool                  ConnectedToServer; 
        TcpClient             client;
        NetworkStream         inOut;

        //--- Config File
        StreamReader          ServerIPContent;
        string                ServerIPContentLine;
       
        
        //--- Liste Files/Daten
        List<string> ServerIPListe                        = new List<string>();
        
        //--- Vars
        string ServerChatLog;

        public byte[] bytes                               = new byte[256];

        //--- Verkabelung Netzwerk Funktionen
        public NetworkStream stream;
        public TcpClient     NetzwerkClient;
        StreamReader         inStream;

        //--- Models werden hier definiert
        Model                ModelFigur,
                             ModelBoden,
                             ModelHaus,
                             ModelNichts;

        //--- Texturen / Sprites
        Texture2D            ChatBoxBG;
        
        //--- Screen Variablen
        float ScreenWidth,
              ScreenHeight;

        //--- Vector2 Position
        Vector2 spritePosition                = Vector2.Zero;
        Vector2 UhrzeitPosition;
        Vector2 ChatBoxPosition;
        
        //--- Vector3 Positionen
        Vector3 cameraPosition                = Vector3.Zero;
        Vector3 cameraPositionAdd             = Vector3.Zero;

        //--- Vector3 Positionen
        Vector3 RaumschiffPosition            = Vector3.Zero;
        Vector3 modelPositionAdd              = Vector3.Zero;
        Vector3 modelPosition                 = new Vector3(0, 100, 0);
        Vector3 Bodenhoehe                    = Vector3.Zero;

        //--- Floats
        float KameraAlpha                     = -90,
              KameraEntfernung                = 400,
              KameraHoehe                     =  80,
              KameraHoeheAenderung            =   0;
        /// <summary>
        /// ZoomSpeed scales scroll-wheel change into camera distance units, e.g. a wheel change of
        /// 120 moves the camera 60 units.
        /// </summary>
        float ZoomFactor                      =   0,
              ZoomSpeed                       = 0.5f;
        float PlayerDrehung                   =   0,
              PlayerDrehungInRad              =   0;
        float PlayerMoveForward               =   0,
              PlayerMoveSide                  =   0;
        /// <summary>
        /// JumpStart is the jump parameter: -2 means idle, and -1 to 1 means a jump is running,
        /// stepped by JumpAbzug each frame; JumpHeightOld keeps last frame's height so only the
        /// difference is added.
        /// </summary>
        float JumpStart                       =  -2,
              JumpHeight                      =   0,
              JumpHeightOld                   =   0,
              JumpAbzug                       =0.05f;

        //--- Vector3
        Vector3 KameraPositionDrehen          = Vector3.Zero;
        Vector3 KameraLookAt                  = Vector3.Zero;
        Vector3 KameraLookAtAdd               = new Vector3(000, 67, 0);

        //--- Floats
        float Gravity                         = 50;

        //--- ChatBox Stuff
        bool ChatBoxOn                        = false;

        //--- Vector3
        Vector3 JumpAdd                       = Vector3.Zero;

        //--- FLoat
        float ChatTimer                       = 0;
        
        /// <summary>
        /// Signed angle in degrees between the player's heading and the camera's, used to swing the
        /// camera behind a player who is walking.
        /// </summary>
        float KameraPlayerUnterschied         = 0;

        //--- String
        string ChatBoxContent                 = "";

        float ChatBoxWaitTime                 = 0;

        //--- Client Zeug
        List<String> mapLines                 = new List<string>();

        float SoundWarteZeit                  = 0;
        float GameLaufZeit                    =                   0,
              GameLaufZeitAlt                 =                   0;

        //---
        VertexPositionColor[] vertices;
        int selectedMeshIndex                 =                  -1,
            selectedPolyIndex                 =                  -1;

    //--- Constructor
        public Game1()
        {
            graphics  = new GraphicsDeviceManager(this);
            content   = new ContentManager(Services);
            // With false, LoadGraphicsContent only recomputes the viewport-dependent text
            // positions, so a reset with a new size moves the clock and chat box.
            graphics.DeviceReset += (sender, e) => LoadGraphicsContent(false);   // XNA 2.0: jeder Device-Reset läd die Grafikinhalte neu

            oldState  = Keyboard.GetState();
            oldMouseState = Mouse.GetState();
            IsMouseVisible = true;  // Mausersichtbar wird auf true gesetzt
        }

        /// <summary>
        /// On success, inOut and inStream wrap the socket and ConnectedToServer is set. Any
        /// failure, such as an unknown host or refused port, only logs a line and clears the flag,
        /// so later network code must check the flag or catch.
        /// </summary>
        public void ConnectToServer(string ServerIP, int ServerPort)        //ConnectTo Server Funktionen
        {
            try
            {
                client = new TcpClient(ServerIP, ServerPort);
                inOut  = client.GetStream();
                inStream = new StreamReader(inOut);

                this.ServerChatLog                += ("Verbunden mit " + ServerIP + ":" + ServerPort + "\r\n");
                ConnectedToServer                  = true;
            }
            catch
            {
                this.ServerChatLog                += ("Konnte keine Verbindung zum Server " + ServerIP + ":" + ServerPort + " aufbauen ... \r\n");
                ConnectedToServer                  = false;
            }
        }

        protected override void Initialize()
        {
            // base.Initialize runs LoadContent, so models, fonts and SpriteBatches already exist
            // when the rest of this method runs.
            base.Initialize();

            Sound.Initialize();
        //--- Title
            Window.Title                             = "Game Engine";    // Titel von XNA
            device                                   = graphics.GraphicsDevice;

        //--- Englisch/Deutsch
            LangFileContent                          = new StreamReader("Languages/" + Language + ".xml");

            // Every line of Languages/<Language>.xml, here de.xml, is kept as raw text in
            // LanguageFileLinien.
            while ((LangFileContentLine = LangFileContent.ReadLine()) != null)
            {
                LanguageFileLinien.Add(LangFileContentLine);
            }

        //--- Client Zeugs

        //--- Verbindeung herstellen mit der Config Datei "serverconnect.cfg"
            string TestPasswort                      = "<password>";
            // The fixed string is hashed with MD5 into 16 bytes using the system default encoding;
            // these bytes are written to the server right after connecting, before any move or
            // chat message.
            var md5                                  = new System.Security.Cryptography.MD5CryptoServiceProvider();
            var bytes                                = System.Text.Encoding.Default.GetBytes(TestPasswort);
            var PasswortHash                         = md5.ComputeHash(bytes);

            ServerIPContent    = new StreamReader("serverconnect.cfg");  //Liest die cfg/Config file aus

            while ((ServerIPContentLine = ServerIPContent.ReadLine()) != null)
            {
                ServerIPListe.Add(ServerIPContentLine);
            }
        
        //--- Hier wird wird der Connection Versuch gestartet
            ConnectToServer(ServerIPListe[0], Convert.ToInt32(ServerIPListe[1]));    //ConnectToServer : bezieht sich  auf funktion,  ServerIPListe[1] ist der Index aus der 2. Zeile der Config
                                                                                 //Convert ToInt32 : Wandelt String in Int32 um
            if(ConnectedToServer == true)                                       
            {
                try
                {
                    this.inOut.Write(PasswortHash, 0, PasswortHash.Length);      //Schreibt das gehashte Passwort an den Server
                }
                catch
                {
                    this.ServerChatLog               += "Konnte MD5 nicht senden.\r\n";
                }
            }
        
        //--- Vollbild
            String LaunchParameter = "";                                                                    
            string[] CommandArgsValue = Environment.GetCommandLineArgs();

            // Index 0 is skipped because GetCommandLineArgs puts the program path first; the rest
            // are joined with a trailing space each, e.g. "-fullscreen=1 -resolution=1024x768 ".
            for(int count = 1; count < CommandArgsValue.Length; count++)
            {
                LaunchParameter = LaunchParameter + CommandArgsValue[count] + " ";
            }

            string PlayerName = MMORPGEngine.LaunchParameters.GetLaunchParameter(
                "name",
                LaunchParameter);

            string PlayerPass = MMORPGEngine.LaunchParameters.GetLaunchParameter(
                "pass",
                LaunchParameter);

            if (MMORPGEngine.LaunchParameters.GetLaunchParameter("fullscreen", LaunchParameter) == "1")
            {
                graphics.ToggleFullScreen();
            }

            string ScreenResolutionText = MMORPGEngine.LaunchParameters.GetLaunchParameter("resolution", LaunchParameter).Trim();

            graphics = ScreenResolution.ToggleScreenResolution(ScreenResolutionText, graphics);
        }

        protected override void LoadContent()
        {
            LoadGraphicsContent(true);
        }
        protected override void UnloadContent()
        {
            UnloadGraphicsContent(true);
        }
        /// <summary>
        /// With loadAllContent true, every model, texture, font and SpriteBatch is loaded. In both
        /// cases the text positions are recomputed from the viewport, e.g. at 1024x768 the clock
        /// sits at x 954 and the chat box at y 618.
        /// </summary>
        protected void LoadGraphicsContent(bool loadAllContent)
        {
            if (loadAllContent) // Wenn alle Inhalte geladen werden sollen, werden Modelle, Texturen und Schriften über den Content-Manager geladen
            {
                ModelBoden                           = content.Load<Model>("Content\\Models\\Boden");
                ModelHaus                            = content.Load<Model>("Content\\Models\\Haus");
                ModelNichts                          = content.Load<Model>("Content\\Models\\Nichts");

                ChatBoxBG                            = content.Load<Texture2D>("Content\\Textures\\ChatBoxBG");
                ChatBoxBGSprite                      = new SpriteBatch(graphics.GraphicsDevice);

                Arial                                = content.Load<SpriteFont>("Content\\Fonts\\Arial");
                Sprite                               = new SpriteBatch(graphics.GraphicsDevice);
        
                ModelFigur                           = content.Load<Model>("Content\\Models\\dude");
            }

        //--- Screenposition
            ScreenWidth                              = graphics.GraphicsDevice.Viewport.Width;
            ScreenHeight                             = graphics.GraphicsDevice.Viewport.Height;

            UhrzeitPosition.X                        = ScreenWidth-70;
            UhrzeitPosition.Y                        = 20;

            ChatBoxPosition                          = new Vector2(20, ScreenHeight-150);
            
        }
        protected void UnloadGraphicsContent(bool unloadAllContent)
        {
            if (unloadAllContent)           //Wenn alle Inhalte entladen werden sollen, wird der Content-Manager entladen
            {
                content.Unload();
                Sound.Shutdown();
            }
        }
        protected override void Update(GameTime gameTime)
        {

            UpdateInput();

            base.Update(gameTime);

        
        //--- Music / Sound
            Sound.Update();
        

            //---------------------------------------------
        //--- Client Zeugs
            GameLaufZeit += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Built every frame but sent only when due: coordinates are rounded to whole numbers
            // and the heading is left as is, e.g. (12.4, 100, -3.6) with heading 90 gives "move 12
            // 100 -4 90".
            string PlayerPosition = "move " + Math.Round(modelPosition.X, 0) + " " + Math.Round(this.modelPosition.Y, 0) + " " + Math.Round(this.modelPosition.Z, 0) + " " + PlayerDrehung;

            Byte[] PlayerPositionBuffer = Encoding.ASCII.GetBytes(PlayerPosition);
            
            // After a send, the next one is allowed 3 seconds later, or 10 seconds after a failed
            // write; GameLaufZeitAlt starts at 0, so the first frame sends.
            if (GameLaufZeit >= GameLaufZeitAlt && ConnectedToServer)
                {
                    try
                    {
                        this.inOut.Write(PlayerPositionBuffer, 0, PlayerPositionBuffer.Length);
                        this.ServerChatLog += "Koordinate gesendet. \r\n";
                        GameLaufZeitAlt = GameLaufZeit + 3;
                    }
                    catch
                    {
                        this.ServerChatLog += "Konnte Koordinaten nicht senden...Versuche erneut\r\n";
                        GameLaufZeitAlt = GameLaufZeit + 10;
                    }
                    
                }
            
            try
            {
                // When no connection was made, inOut is null, and the exception this raises is
                // swallowed by the empty catch below, so receiving is skipped.
                if (this.inOut.CanRead && this.inOut.DataAvailable)
                {
                    Byte[] getData = new Byte[this.client.ReceiveBufferSize];
                    this.inOut.Read(getData, 0, this.client.ReceiveBufferSize);

                    char[] AsciiChars = Encoding.ASCII.GetString(getData).ToCharArray();

                    // Text is cut at the first zero byte of the fresh zero-filled buffer; if no
                    // zero byte exists, the length is 0 and the data is dropped as empty.
                    string ConvertToString = new String(AsciiChars, 0, Array.IndexOf(AsciiChars, '\0') < 0 ? 0 : Array.IndexOf(AsciiChars, '\0'));

                    if (ConvertToString != "")
                    {
                        this.ServerChatLog += "Daten empfangen: " + ConvertToString + "\r\n";
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// While JumpStart is in [-1, 1), it steps by 0.05 and the height is (1 - JumpStart^2) *
        /// Gravity, peaking at 50 at JumpStart 0; e.g. -0.95 gives 0.0975 * 50 = 4.875. Only the
        /// change from last frame's height is added to Y, so after about 40 frames the player is
        /// back near the start height. Once JumpStart passes 1, it returns to the idle value -2.
        /// </summary>
        public void Jump()
        {
            if (JumpStart >= -1 && JumpStart < 1)
            {
                JumpStart += JumpAbzug;

                JumpHeight = (-(JumpStart*JumpStart)+1)*Gravity;

                JumpAdd.Y = JumpHeight - JumpHeightOld;

                 modelPosition += JumpAdd;
                 JumpHeightOld = JumpHeight;
            }
            if (JumpStart > 1)
            {
                JumpStart = -2;
            }
            
        }

        public void KameraPosition()
        {
            // Places the camera on a circle of radius KameraEntfernung around the player at angle
            // KameraAlpha in degrees, with 3.14 approximating pi; the start values -90 and 400
            // give X about -400 and Z near 0.
            KameraPositionDrehen.X  = (float)Math.Sin(KameraAlpha * 3.14 / 180.0) * KameraEntfernung;
            KameraPositionDrehen.Z  = (float)Math.Cos(KameraAlpha * 3.14 / 180.0) * KameraEntfernung;
            // Height is KameraHoehe minus KameraHoeheAenderung, which UpdateInput clamps to
            // -100..70, so the camera stays between 10 and 180 units above the player.
            KameraPositionDrehen.Y  = KameraHoehe - KameraHoeheAenderung;
            cameraPosition          = modelPosition + KameraPositionDrehen;
        }

        /// <summary>
        /// Runs once per Update before base.Update and ends by storing this frame's input. Its
        /// timers count down by fixed amounts per call rather than by elapsed time, so their
        /// durations depend on the frame rate.
        /// </summary>
        protected void UpdateInput()
         {
            KeyboardState KeyState        = Keyboard.GetState();
            MouseState    KeyMouseState   = Mouse.GetState();
            string KeyboardLayoutText;
            
            if (KeyState.IsKeyDown(Keys.Escape))
            {
                // client is null when connecting failed, so Close is wrapped in a try with an
                // empty catch.
                try
                {
                    client.Close();
                }
                catch{}
                Exit();
            }

//----------------------- ChatBox Stuff ---------------------------------
            if (KeyState.IsKeyDown(Keys.Enter) && ChatTimer <= 0)
            {
                if (ChatBoxOn == true)
                {
                    ChatBoxOn = false;
                }
                else if (ChatBoxOn == false)
                {
                    ChatBoxOn = true;
                }
                // Enter toggles the chat box only when ChatTimer is used up; set to 1 and lowered
                // by 0.1 per call, it blocks a held Enter for about ten calls.
                ChatTimer = 1;
            }
            if (ChatTimer > 0)
            {
                ChatTimer -= 0.1f;
            }            
            //------------ ChatBox
            if (ChatBoxOn == true)
            {
                 KeyboardLayoutText = Chatfunktionen.CheckForPressedChatKeys(KeyState);
                // Text is appended only when it differs from LastKey, so holding a key adds it
                // once until the wait below resets LastKey.
                if (KeyboardLayoutText != "" && LastKey != KeyboardLayoutText) 
                {
                    ChatBoxContent += KeyboardLayoutText;
                    ChatBoxWaitTime = 0.5f;
                    LastKey = KeyboardLayoutText;
                }
            //************* ChatBox Backspace
                if (KeyState.IsKeyDown(Keys.Back) && ChatBoxContent.Length>0 && ChatBoxWaitTime <= 0)
                {
                    ChatBoxContent = ChatBoxContent.Remove(ChatBoxContent.Length-1);
                    ChatBoxWaitTime = 0.5f;
                }
            }
            if (ChatBoxWaitTime > 0)
            {
                ChatBoxWaitTime -= 0.05f;
            }
            if (ChatBoxWaitTime <= 0)
            {
                LastKey = "blablubb";
            }
//---------------------------------------------------------------------

            KameraPlayerUnterschied = PlayerDrehung - KameraAlpha - 90;
            // The difference just computed is wrapped into -180..180; e.g. PlayerDrehung 10 and
            // KameraAlpha -90 give 10 - (-90) - 90 = 10.
            while (KameraPlayerUnterschied > 180)
            {
                KameraPlayerUnterschied -= 360;
            }
            while (KameraPlayerUnterschied < -180)
            {
                KameraPlayerUnterschied += 360;
            }
            if (KameraPlayerUnterschied > -1 && KameraPlayerUnterschied < 1)
            {
                KameraPlayerUnterschied = 0;
            }
            // While walking with the left button up, the camera swings one degree per call toward
            // the player's heading, e.g. from -90 to -80 over ten calls in the example above.
            if (KameraPlayerUnterschied != 0 && PlayerMoveForward!=0 && KeyMouseState.LeftButton == ButtonState.Released)
            {
                if (KameraPlayerUnterschied > 0)
                {
                    KameraAlpha++;
                }
                else
                {
                    KameraAlpha--;
                }
            }
            
                if (KeyMouseState.RightButton == ButtonState.Pressed)
                {
                    // Right-drag turns player and camera together by half a degree per pixel,
                    // scaled by distance / 300, e.g. 10 pixels at distance 300 turn 5 degrees;
                    // vertical drag changes camera height with 400 as the divisor.
                    PlayerDrehung -= (KeyMouseState.X - oldMouseState.X) * 0.5f  * KameraEntfernung / 300;
                    KameraAlpha -= (KeyMouseState.X - oldMouseState.X) * 0.5f * KameraEntfernung / 300;
                    KameraHoeheAenderung -= (KeyMouseState.Y - oldMouseState.Y) * 0.5f * KameraEntfernung / 400;
                }
            
            PlayerDrehungInRad = (PlayerDrehung+90) * 3.14f / 180;
            if (ChatBoxOn == false)
            {
                // Movement keys are ignored while the chat box is open, so typing W or S does not
                // walk; S wins when both are held.
                if (KeyState.IsKeyDown(Keys.S))
                {
                    PlayerMoveForward = -5;
                }
                else if (KeyState.IsKeyDown(Keys.W))
                {
                    PlayerMoveForward = 5;
                
                }
                else
                {
                    PlayerMoveForward = 0;
                }

                // Q and E always strafe; A and D strafe only while the right button is held, and
                // otherwise turn by 2 degrees per call below.
                if (KeyState.IsKeyDown(Keys.Q) || (KeyState.IsKeyDown(Keys.A) && KeyMouseState.RightButton == ButtonState.Pressed))
                {
                    PlayerMoveSide = -5;
                }
                else if (KeyState.IsKeyDown(Keys.E) || (KeyState.IsKeyDown(Keys.D) && KeyMouseState.RightButton == ButtonState.Pressed) )
                {
                    PlayerMoveSide = 5;
                }
                else
                {
                    PlayerMoveSide = 0;
                }

                if ((KeyState.IsKeyDown(Keys.A) && KeyMouseState.RightButton == ButtonState.Released) || KeyState.IsKeyDown(Keys.Left))
                {
                    PlayerDrehung += 2;
                    KameraAlpha += 2;
                }
                if ((KeyState.IsKeyDown(Keys.D) && KeyMouseState.RightButton == ButtonState.Released) || KeyState.IsKeyDown(Keys.Right))
                {
                    PlayerDrehung -= 2;
                    KameraAlpha -= 2;
                }



                if (KeyState.IsKeyDown(Keys.Space) && JumpStart < -1)
                {
                    JumpStart = -1;
                }
            }
            
           

            
            if (KeyMouseState.LeftButton == ButtonState.Pressed && KeyMouseState.RightButton == ButtonState.Pressed)
            {
                PlayerDrehung -= (KeyMouseState.X - oldMouseState.X) * 0.5f * KameraEntfernung / 300;
                KameraAlpha -= (KeyMouseState.X - oldMouseState.X) * 0.5f * KameraEntfernung / 300;
                KameraHoeheAenderung -= (KeyMouseState.Y - oldMouseState.Y) * 0.5f * KameraEntfernung / 400;
                PlayerMoveForward = 5;
            }


            // PlayerMovement.PlayerPosition receives position, heading and both speeds; its result
            // replaces modelPosition before Jump adds its height change.
            modelPosition = PlayerMovement.PlayerPosition(modelPosition, PlayerDrehung, PlayerMoveForward, PlayerMoveSide);

            Jump();
            
            

        //--- Soundfunktion           
            if (SoundWarteZeit <= 0 && (PlayerMoveForward != 0 || PlayerMoveSide != 0))
            {
                // A footstep cue plays while moving; SoundWarteZeit starts at 1 and drops 0.05 per
                // call, so it holds off the next cue for about twenty calls.
                Sound.Play("Schritte");
                SoundWarteZeit = 1;
            }
            if (SoundWarteZeit > 0)
            {
                SoundWarteZeit -= 0.05f;
            }

        //--- Letzter Zustand Kamera
            ZoomFactor = (KeyMouseState.ScrollWheelValue - oldMouseState.ScrollWheelValue) * ZoomSpeed;

            // Scrolling forward reduces the distance; it is then clamped to 10..500, and Draw
            // hides the figure at 20 or less.
            KameraEntfernung -= ZoomFactor;

            if (KameraEntfernung < 10)
            {
                KameraEntfernung = 10;
            }
            if (KameraEntfernung > 500)
                {
                    KameraEntfernung = 500;
                }
            
        //--- Kamera / Spielerposition
            
            if (modelPosition.Y > Bodenhoehe.Y && JumpStart < -1)
            {
                // Falls 1.5 units per call toward ground height 0, but only while no jump is
                // running, so it does not fight the jump curve.
                modelPosition.Y -= 1.5f;
            }

            if (KeyMouseState.LeftButton == ButtonState.Pressed && KeyMouseState.RightButton == ButtonState.Released)
            {
                KameraAlpha -= (KeyMouseState.X - oldMouseState.X) * 0.5f * KameraEntfernung / 300;
                KameraHoeheAenderung -= (KeyMouseState.Y - oldMouseState.Y) * 0.5f * KameraEntfernung / 400;
            }
            if (KameraHoeheAenderung < -100)
            {
                KameraHoeheAenderung = -100;
            }
            if (KameraHoeheAenderung > 70)
            {
                KameraHoeheAenderung = 70;
            }
            KameraPosition();

            KameraLookAt = modelPosition + KameraLookAtAdd;
        
            // These must be stored after every delta use above, since the next call measures mouse
            // movement and scroll change against them.
            oldState = KeyState;//Speicherung des Tastatur- und Mauszustandes
            oldMouseState = KeyMouseState;

//--- Chat
            if (ChatBoxContent != "" && ChatBoxOn == false)
            {
                // Closing the chat box with Enter sends its text when connected, or else logs a
                // note; either way the line is cleared.
                if (ConnectedToServer == true)
                {
                    SendPlayerMessage(ChatBoxContent);
                }
                else
                {
                    this.ServerChatLog          += "Konnte Nachricht nicht absenden, keine Serververbindung!\r\n";
                }

                ChatBoxContent = "";
            }

        }

        public void SendPlayerMessage(string Nachricht)
        {
            // Networking.ChatMsgPrivCheck picks the message type: a private one has every "/w"
            // replaced, e.g. "/w x hi" becomes "msg priv x hi", and any other gets the prefix "msg
            // chat ".
            if (Networking.ChatMsgPrivCheck(Nachricht))
            {
                Nachricht = System.Text.RegularExpressions.Regex.Replace(Nachricht, "/w", "msg priv");
            }
            else
            {
                Nachricht = "msg chat " + Nachricht;
            }
            // ASCII encoding turns each non-ASCII character into '?', so letters such as umlauts
            // reach the server as question marks.
            Byte[] NachrichtBuffer = Encoding.ASCII.GetBytes(Nachricht);
            
                try
                {
                    this.inOut.Write(NachrichtBuffer, 0, NachrichtBuffer.Length);
                    this.ServerChatLog += "Nachricht gesendet. \r\n";
                }
                catch
                {
                    this.ServerChatLog += "Konnte Nachricht nicht senden\r\n"; 
                }
            
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.CornflowerBlue);

           
        //--- Zeichnet Modele für "lokalen" Spieler

            if (KameraEntfernung > 20)
            {
                // The figure is drawn only when the camera is farther than 20 units, so zooming in
                // to 20 or less hides it.
                DrawWorld.DrawModel(ModelFigur, modelPosition, PlayerDrehungInRad, cameraPosition, KameraLookAt);
            }
            
            
            DrawWorld.DrawModel(ModelBoden, new Vector3(0,-4,0), 0, cameraPosition, KameraLookAt);
      
        //--- ChatBox Background
            if (ChatBoxOn == true)
            {
                ChatBoxBGSprite.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                ChatBoxBGSprite.Draw(ChatBoxBG, ChatBoxPosition, Color.White);
                ChatBoxBGSprite.End();
            }

        //--- Sprite
            Sprite.Begin();

        //--- Player
            Sprite.DrawString(Arial, "Playerposition:"+this.modelPosition.ToString(), new Vector2(20, 80), Color.Black);

        //--- Uhrzeit
            Sprite.DrawString(Arial, DateTime.Now.ToString("T"), UhrzeitPosition, Color.Black);

        //--- ChatBox
            Sprite.DrawString(Arial, ChatBoxContent, ChatBoxPosition, Color.Black);
            Sprite.DrawString(Arial, "Stringlaenge: " + Arial.MeasureString(ChatBoxContent).X.ToString(), new Vector2(20, 200), Color.Black);

        //--- Verbundene SErver anzeigen
            Sprite.DrawString(Arial, "Server: " + this.ServerIPListe[0] + ":" + this.ServerIPListe[1], new Vector2(20, 280), Color.Black);
            Sprite.DrawString(Arial, "Status:", new Vector2(20, 300), Color.Black);
            Sprite.DrawString(Arial, this.ServerChatLog, new Vector2(20, 315), Color.Black);

            Sprite.End();

            // SpriteBatch leaves depth testing off and its own blend state set; restoring these
            // defaults lets next frame's models depth-test correctly.
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            graphics.GraphicsDevice.BlendState        = BlendState.Opaque;

            base.Draw(gameTime);
        }


    }
}
