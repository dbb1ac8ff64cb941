/*
 * Sets up an XNA game window and loads every asset, effect, sound bank and starting level before
 * the first frame. The constructor reads options and sizes the back buffer from larg and alt. The
 * framework's Initialize then runs LoadContent, which loads textures, creates render targets sized
 * from the same larg and alt, and picks one shader by shaderversion. LoadContent also seeds the
 * weather and parallax arrays with random screen positions, loads the title level, builds the XACT
 * audio objects and finally starts the wind sound. The many fields hold the shared state that the
 * rest of the class reads and updates while playing and editing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.DirectX.AudioVideoPlayback;


using System.Drawing;
using System.IO;
using Lidgren.Library.Network;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Net;
using gameLib.BrushLib;
using gameLib.LightLib;


namespace Prova
{
    public partial class Game1 : Game
    {

        /// <summary>
        /// Created in the constructor, so the preferred back buffer settings are in place before
        /// the device exists.
        /// </summary>
        GraphicsDeviceManager graphics;
       
        SpriteBatch spriteBatch;

        /// <summary>
        /// Selects the effect file in LoadContent: 14, 20 and 11 each load a different file, and
        /// any other value, including the default 0, leaves shader null.
        /// </summary>
        int shaderversion=0;
        int postprocessing=0;
        /// <summary>
        /// Only the value 1 triggers a full screen toggle in LoadContent; any other value keeps
        /// windowed mode.
        /// </summary>
        int fullscreen = 0;
    
        NetClient _client;
        NetServer _server;
        NetLog _log;
        NetAppConfiguration _nac;

        /// <summary>
        /// Filled in LoadContent with 300 entries at random positions inside the larg by alt area.
        /// </summary>
        tempo[] meteo;
        
        Texture2D obtex;
        /// <summary>
        /// Back buffer size, also used for render targets, resolve textures and the random ranges
        /// of the weather and parallax arrays, so changing them resizes all of these together.
        /// </summary>
        int larg = 800, alt = 600;

        bool sedicinoni = false;

        float[] mouseposition;
        Texture2D mousetex;

        Texture2D overlayimage;


        #region declaring variables


        byte obscurevalue;
        Texture2D netomino;
        Vector2 netpositionomino=Vector2.Zero;
        float netrotation;
        int alonetlevels = 0;
        bool alonetactive=false;
        Vector3 netanimation;

        int netombri = 0;
        float netrotombr = 0;
        int ii = 0, lineerror;

        bool obscure = false;
        Vector2 specularposition=new Vector2(740,180);
        
        Texture2D firel;

        ResolveTexture2D protbuffer;
        ResolveTexture2D backbuffertexture;
        Vector2 shadowpos;
        float ombrrotation = 0;
        Texture2D specularplanet128;
        Texture2D specularplanet64;
        float speculardirection;
        byte solidq;
        byte specq;
        byte sr, sg, sb;
        ColorDialog picker;
        Texture2D specular;
        Texture2D specularplanet;
        bool fadeshader = false;
        byte tempshader, templimit, tempvalue;
        Texture2D shade;
        Texture2D shaded;
        byte alight=255;

        bool canmp3fade=false;
        int fadevalue = 0;

        eventviewer eview = new eventviewer();

        bool grassvisible=true;

        Texture2D eventtex;

       
        Texture2D alonelogo;

        int[] planetdependencies;
        int[] tempplanetdependencies;
        plcobj[] tempmutator;
        plcobj[] mutator;
        Texture2D plc;
        int pnumind=0;


        Texture2D lodspunt;



        Texture2D rain;
        int raina;
        byte pr=168, pgg=230,pb=29;

        int movefloat;
        Vector2 prevpgposition=Vector2.Zero;

        bool cangrasso = true;
        grassobj[] grasso;

        bool moveombr=false;
        bool together=false;

        Texture2D glass;
        int touched = 0;


        System.DateTime orologio;
        int datat;

        int percespl;

        string[] backstring;
        float lollo=0;

        Texture2D toolbar2;
        Texture2D endp;
        Vector2 endposition;

        Vector2 tempvector;

        AudioCategory volcategory;
       Texture2D ombridle;
        AudioEngine audioEngine;
                WaveBank waveBank;
                SoundBank soundBank;
        System.Collections.Generic.Dictionary<string, Cue> cues = new System.Collections.Generic.Dictionary<string, Cue>(); //Cue in riproduzione per nome

        string[] filenames;
        int intfile;
        System.IO.TextReader an;
        int numtxt;



        Texture2D gommino;

        Texture2D riq;
        Vector2 riqposition = new Vector2(3, 2);

        #region EDITING
        Texture2D toolbar;
        int editi;
        Texture2D crosshair;
        Texture2D smoket;
        bool caneditevent=true;
        Curve curve = new Curve();
        #endregion

        #region Tempo

        bool tempwholeimage=false;

        int blurvalue;
        Vector2 windt;

        #endregion

        #region Vento

        bool windmode;
        Vector2 windstart;
        Vector2 windend;

        Texture2D windrec;

        #endregion

        int mutatorcount=0;
        int mutatorindex=0;
        float tempplanetvel=0.5f;
        int tempplandir=1;
        float prevrottemp=0;
        Vector2 prevposition=Vector2.Zero;

        Texture2D temptexture2d;

        int ombri = 0;
        int tempplanetindex=-1;
        /// <summary>
        /// Public, so code outside this class can read or set it directly.
        /// </summary>
        public int tempdistpoint=0;
        Vector2 temprotpoint=Vector2.Zero;

        int indexmini = 0, countmini = 0;
        int obstaclecount = 0, obstacleindex = 0;

        System.DateTime data;
        int toactive;
        int evstart, evend,eventcount,eventindex,tempindex;
        int windcount;
        int planetcount, planettype = 0;
        int animcount;
        int indexplanet, indexwind, indexanim;
        int framestep = 0;
        Texture2D white;
        byte alphaw;
        Texture2D windr, windl;


        bool ombr = false, tipexit = false;

        Texture2D grassanimation;
        float rottemp;

        Texture2D ombrello;
        Vector2 positionombrello;
        float ombrelloangle = 0;

        int timeidle;

        Vector2 pgpositioncancollide=Vector2.Zero;

       

      

        bool cantcollide=false;
        


        int tempradius;
        int tempg;

        Texture2D grass;
        Vector2 tempcamera;

        Vector2 prevplanet;
        Vector2 temp;
        float vel;

        float rotvalue;
        Vector3 yjump;
        Vector2 sign;

        Texture2D background;

        Texture2D dot;
        Vector2 positiondot;

        Vector2 direction;

        bool fly;
        Texture2D pg;
        Vector2 pgposition;

        Texture2D p256, p128, p64;

        planetsobj[] planets;
        planetsobj[] tempplanets;

        Camera2D camera2d;
        Effect shader;

        Texture2D miniplanet;

        pianetini[] stars;
        pianetini[] starstemp;

        windobj[] wind;
        windobj[] windtemp;

        Texture2D back2;

        SpriteFont font;

        int tjump;
        Vector3 animation;
        Vector3 animationtemp;
        animobj[] anim;
        animobj[] animtemp;


        smokeobj[] smoke;
        smokeobj[] smoketemp;

        TextureCreationParameters tcp;

        int frametext, frameendtext;

        Events[] eventi;
        Events[] tempeventi;

        int[] evn;

        Texture2D arrow;

        
        obstacle[] obstacles;
        obstacle[] obstacletemp;

        int jumpy = 0;

        string[] tempstring;
        string[] tempstring1;
        Vector2 camerapp;

        byte trasparrow;

        RenderTarget2D render, render2;

        Vector4 colol;

        int selected=0;
       

        Texture2D redplanet;

        int canwind = 0;
        Texture2D tempanim;
        float rotanimtemp;
        int frameanimtemp;
        string[] animname;
        int cancselected;
        int canci;

        string[] stringtemp;

        int menuselect=0;
        int meni=0;


        Texture2D start;

        string stringtemp1;
        
        Texture2D check;
        Vector2 positioncheck;

        Texture2D logo;

        

        int apixel = 480000;

        

        Texture2D book,secrets;

        secret[] segreti;
        int indexsecret=0;
        int countsecret = 0;
        int foundsecret = 0;

        /// <summary>
        /// Both keyboard snapshots start from the same state taken at construction, so comparing
        /// them shows no change until one of them is refreshed.
        /// </summary>
        KeyboardState keys = Keyboard.GetState();
        KeyboardState prevkey = Keyboard.GetState();

        float rotationgrass=0;

        secret[] tempsecret;

        bool editor = false;

        int totsecret = 0;

        
        
        float gtemp=0;
        int grassanim;

        string missanim="";
        int countmiss = 0;

        Texture2D shadow;

        byte bloomq=157;
        Texture2D specular64, specular128;
        byte ombralpha;

        Texture2D light;
        Texture2D backlayer;

        #region Input
        bool canombr = true;

        bool zoomt = false;
        /// <summary>
        /// Public and starts at 1.
        /// </summary>
        public float zoom = 1;

        Vector2 thedeadzone = new Vector2(0, 384);

        bool gravity = false;
        bool rotplanet = true;

        bool jump = false;

        int nearplanet=0;
        
        int gametype = 2,rendertype=1,rendertype2=5;

        Vector2 gplanet=new Vector2(0,0);

        /// <summary>
        /// One generator shared by every random placement in LoadContent, so meteo, px and planetx
        /// draw successive values from the same sequence.
        /// </summary>
        Random rnd = new Random();

        bool inmenu=false;
        int pausemenu = 0;
        #endregion

        int pausi = 0;

        #region testo

        float rotation = 0;
        string framestepstring="";

        string text = "gogougogogogougogo";
        byte alphatext = 0;

        #endregion

        bool canevent = true;

        bool cancontrol=true;
        bool jumpani=false;
        bool cameratopoint=false;
        bool pausetarget=false;

        int changeframetemp = 1;
        

        bool mainmenu = true;

        bool canedit=false;
        bool pause=false;

        Vector2 startposition=new Vector2(100,100);
        #region Comecomincia

        bool firstloading = true;

        bool fadein = false;
        bool canoverlay=false;

        bool fadeout = false;
        byte fadeoutv = 0;

        byte deadalpha=255;
        bool dead = false;

        int grassplanet=0,grassperplanet=150,grassmod=2;


       

        /// <summary>
        /// Built by a field initializer, which runs before the constructor body and before
        /// LoadContent changes the current directory, so this relative path is resolved against the
        /// process's directory at startup.
        /// </summary>
        Microsoft.DirectX.AudioVideoPlayback.Audio audior =new Microsoft.DirectX.AudioVideoPlayback.Audio("content\\sound\\1,2,3 piano.mp3",false);

        #endregion
        
         int lightq = 1, planetonmoon=0;

        
        #endregion
        bool perspg=false;

        bool canrain=false;


        bool canplanet=true;

        int windmolt=1;

        eventform form = new eventform();

        float pgprevx = 0, pgprevy =0;
        float diffx = 0,diffy=0;
        #region Parallasse
        float parallaxmult = 0.2f;
        Texture2D parallaxtex1, parallaxtex2, parallaxtex3;
        parallax[] px;

        parallax[] planetx;
        Texture2D planetparallax1, planetparallax2, planetparallax3;

        #endregion
        Texture2D wheater;

        int tempselect = 2;

        Texture2D end;

        float endrotation = 0f;

        
        
        
        
        Misc misce=new Misc();

        bool cancheck=false;

        



        int backint=0;
        


        int updatepost = 15;

        int editvel = 5;


       

        AudioListener alistener = new AudioListener();
        AudioEmitter amitter = new AudioEmitter();
        bool canplaywind = true;
        

        System.Net.WebClient Client=new System.Net.WebClient();

        SaveFileDialog save = new SaveFileDialog();
        OpenFileDialog open=new OpenFileDialog();

        /// <summary>
        /// loadoptions runs first, so any values it sets for larg and alt are read when the
        /// preferred back buffer size is set below.
        /// </summary>
        public Game1()
        {
            loadoptions();

            graphics = new GraphicsDeviceManager(this);

       
            // Multisampling is turned off, so the back buffer is requested without antialiasing.
            graphics.PreferMultiSampling=false;
            graphics.PreferredBackBufferWidth = larg;
            graphics.PreferredBackBufferHeight = alt;
        

            // Content.Load paths below are relative to this folder, e.g. "graphics\\sky" resolves
            // to Content\graphics\sky.
            Content.RootDirectory = "Content";



        }

        /// <summary>
        /// base.Initialize is what makes the framework call LoadContent, so it must stay in this
        /// override.
        /// </summary>
        protected override void Initialize()
        {
            
          
            base.Initialize();


        }

        /// <summary>
        /// Runs once the graphics device exists, which the render targets, resolve textures,
        /// SpriteBatch and FromFile calls below all require.
        /// </summary>
        protected override void LoadContent()
        {
        
            picker = new ColorDialog();
 
            data = new System.DateTime(2008, 3, 20);
            

            // The window is toggled only after the device is created, using the fullscreen option
            // value.
            if (fullscreen == 1)
            {
                graphics.ToggleFullScreen();
            }

            // Three content asset names, indexed 0 to 2, for the sky backgrounds.
            backstring = new string[3];
            backstring[0] = "graphics\\sky";
            backstring[1] = "graphics\\background2";
            backstring[2] = "graphics\\duecinque";


            end = Content.Load<Texture2D>("graphics\\end");
            
            wheater = Content.Load<Texture2D>("graphics\\rain");
            obtex = Content.Load<Texture2D>("graphics\\planspunt");
            mousetex = Content.Load<Texture2D>("graphics\\mouse1");

            planetparallax1 = Content.Load<Texture2D>("graphics\\planetparallax1");

            planetparallax2 = Content.Load<Texture2D>("graphics\\planetparallax2");

            planetparallax3 = Content.Load<Texture2D>("graphics\\planetparallax3");


            parallaxtex1 = Content.Load<Texture2D>("graphics\\parallax1");

            parallaxtex2 = Content.Load<Texture2D>("graphics\\parallax2");

            parallaxtex3 = Content.Load<Texture2D>("graphics\\parallax3");

            firel = Content.Load<Texture2D>("graphics\\firel");

            backlayer = Content.Load<Texture2D>("graphics\\skyl");
            light = Content.Load<Texture2D>("graphics\\light");
            specularplanet128 = Content.Load<Texture2D>("graphics\\specularplanet128");
            specularplanet64 = Content.Load<Texture2D>("graphics\\specularplanet64");

            specular128 = Content.Load<Texture2D>("graphics\\specular128");
            specular64 = Content.Load<Texture2D>("graphics\\specular64");
            shadow=Content.Load<Texture2D>("graphics\\shadow");

            specular = Content.Load<Texture2D>("graphics\\specular");
            specularplanet = Content.Load<Texture2D>("graphics\\specularplanet");

            shade=Content.Load<Texture2D>("graphics\\shade");

            shaded = Content.Load<Texture2D>("graphics\\shaded");


            eventtex = Content.Load<Texture2D>("graphics\\events");

            alonelogo = Content.Load<Texture2D>("graphics\\alonelogo");

            grassanimation = Content.Load<Texture2D>("graphics\\grassanimation");

            // Zero-length arrays rather than null, so a loop over smoke runs zero times instead of
            // throwing.
            smoke = new smokeobj[0];
            smoketemp = new smokeobj[0];

            smoket = Content.Load<Texture2D>("graphics\\smoke1");

            

            

           


            book = Content.Load<Texture2D>("graphics\\book");

            secrets = Content.Load<Texture2D>("graphics\\secret");
            lodspunt = Content.Load<Texture2D>("graphics\\lodspunt");
            // Starts empty, so a loop over it finds no entries until some are added.
            segreti = new secret[0];
           
          

                rain = Content.Load<Texture2D>("graphics\\rain");

             

                logo = Content.Load<Texture2D>("graphics\\logo");

                check = Content.Load<Texture2D>("graphics\\check");

                glass = Content.Load<Texture2D>("graphics\\256g");

        

                ombridle = Content.Load<Texture2D>("graphics\\ombridle");

                start = Content.Load<Texture2D>("graphics\\start");

                endp = Content.Load<Texture2D>("graphics\\end");
            // Three entries, each holding the text "0".
            stringtemp=new string[3];
            stringtemp[0]=Convert.ToString(0);
            stringtemp[1]=Convert.ToString(0);
            stringtemp[2]=Convert.ToString(0);

                gommino = Content.Load<Texture2D>("graphics\\gommino");

                redplanet = Content.Load<Texture2D>("graphics\\redplanet");

    
               

                crosshair = Content.Load<Texture2D>("graphics\\crosshair");
                // render matches the back buffer, while render2 is half size in each dimension
                // using integer division; with 800 by 600 it is 400 by 300, and with an odd width
                // such as 801 it rounds down to 400.
                render = new RenderTarget2D(GraphicsDevice, larg, alt, 1, SurfaceFormat.Color);

                render2 = new RenderTarget2D(GraphicsDevice, larg / 2, alt / 2, 1, SurfaceFormat.Color);


                arrow = Content.Load<Texture2D>("graphics\\arrow");



                // Textures created with these parameters get Rgba32 format, and pixels matching
                // ColorKey become transparent.
                tcp = new TextureCreationParameters();

                tcp.ColorKey = new Microsoft.Xna.Framework.Graphics.Color(255, 0, 255);
                tcp.Format = SurfaceFormat.Rgba32;


                font = Content.Load<SpriteFont>("graphics\\font");
                windl = Content.Load<Texture2D>("graphics\\wind");

                spriteBatch = new SpriteBatch(GraphicsDevice);
                dot = Content.Load<Texture2D>("graphics\\dot");

                background = Content.Load<Texture2D>("graphics\\sky");
                


                p256 = Content.Load<Texture2D>("graphics\\256p");
                p128 = Content.Load<Texture2D>("graphics\\128p");
                p64 = Content.Load<Texture2D>("graphics\\64p");

                // Four slots, all null until filled.
                planets = new planetsobj[4];

                camera2d = new Camera2D(new Vector2(0, 0));

                mutator = new plcobj[0];
                tempmutator = new plcobj[0];
                plc = Content.Load<Texture2D>("graphics\\plcneutral");

                // Load the shader
                if (shaderversion == 14)
                {
                    shader = Content.Load<Effect>("fx\\hlsl14");

                }
                if (shaderversion == 20)
                {
                    shader = Content.Load<Effect>("fx\\hlsl");
                }
                if (shaderversion == 11)
                {
                    shader = Content.Load<Effect>("fx\\hlsl11");
                }




                grass = Content.Load<Texture2D>("graphics\\grass");
               



                riq = Content.Load<Texture2D>("graphics\\riq");


                pg = Content.Load<Texture2D>("graphics\\pg");
                miniplanet = Content.Load<Texture2D>("graphics\\minplanet");

                // A single entry, placed at a fixed position above the top edge because its Y is
                // negative.
                stars = new pianetini[1];

                

                back2 = Content.Load<Texture2D>("graphics\\skylow");
                 


                

                ombrello = Content.Load<Texture2D>("graphics\\umbrella");


                white = Content.Load<Texture2D>("graphics\\white");
                // anim, wind and eventi each start with one null slot.
                anim = new animobj[1];



                wind = new windobj[1];

                eventi = new Events[1];

                rotplanet = true;

                windrec = Content.Load<Texture2D>("graphics\\dotwhite");

                // One counter is reused by every setup loop below and reset to 0 at the start of
                // each.
                int e = 0;
                for (e = 0; e < stars.Length; e++)
                {
                    stars[e] = new pianetini();

                    stars[e].position.X = 250;
                    stars[e].position.Y = -120;
                    stars[e].active = true;

                }

                // Each weather particle starts at a random whole pixel in the range 0 to larg-1 by
                // 0 to alt-1, with mod 1 and type 0.
                meteo = new tempo[300];
                for (e = 0; e < meteo.Length; e++)
                {
                    meteo[e] = new tempo();
                    meteo[e].position.X = rnd.Next(larg);
                    meteo[e].position.Y = rnd.Next(alt);
                    meteo[e].mod = 1;
                    meteo[e].type = 0;
                }

                // Later checks overwrite earlier ones, so the largest matching divisor wins: e=4
                // gets 0.2, e=6 gets 0.35 and e=10 or e=30 gets 0.5. Indices divisible by none of
                // 2, 3 and 5, such as 1 or 7, get no mult assignment here.
                px=new parallax[250];
                for (e = 0; e < px.Length; e++)
                {
                    px[e] = new parallax();
                    px[e].position.X = rnd.Next(larg);
                    px[e].position.Y = rnd.Next(alt);
                    if (e % 2 == 0)
                    {
                        px[e].mult = 0.2f;
                    }
                    if (e % 3 == 0)
                    {
                        px[e].mult = 0.35f;
                    }
                    if (e % 5 == 0)
                    {
                        px[e].mult = 0.5f;
                    }
                }
                // Same override order with smaller factors over 15 entries: e=0 matches every
                // check and ends at 0.35, e=9 gets 0.15, e=8 gets 0.05, and e=7 gets no
                // assignment.
                planetx=new parallax[15];
                for (e = 0; e < planetx.Length; e++)
                {
                    planetx[e] = new parallax();
                    planetx[e].position.X = rnd.Next(larg);
                    planetx[e].position.Y = rnd.Next(alt);
                    if (e % 2 == 0)
                    {
                        planetx[e].mult = 0.05f;
                    }
                    if (e % 3 == 0)
                    {
                        planetx[e].mult = 0.15f;
                    }
                    if (e % 5 == 0)
                    {
                        planetx[e].mult = 0.35f;
                    }
                }
               

                // Points relative paths at the executable's folder, so the level file, the
                // FromFile textures and the audio files below are found no matter where the
                // process was started.
                System.IO.Directory.SetCurrentDirectory(Application.StartupPath);

                // Loaded after the current directory is set, because the path is relative.
                loadlevel("content/levels/newtitle.txt");
                
               // These bitmaps come straight from disk instead of the content pipeline, so their
               // paths include the content folder and the file extension.
               toolbar = Texture2D.FromFile(GraphicsDevice, "content\\graphics\\toolbar.bmp");
               toolbar2 = Texture2D.FromFile(GraphicsDevice, "content\\graphics\\toolbar2.bmp");

               // Opening with FileMode.Open throws FileNotFoundException if the file is absent,
               // which happens before any audio object is created.
               FileStream soundfs = new FileStream("content/sound/Win/Sounds.xgs",
                    FileMode.Open, FileAccess.Read);


                // The engine must exist first, because both banks take it as their first argument.
                audioEngine = new AudioEngine("content\\sound\\Win\\Audio.xgs");
                waveBank = new WaveBank(audioEngine, "content\\sound\\Win\\Wave Bank.xwb");
                soundBank = new SoundBank(audioEngine, "content\\sound\\Win\\Sound Bank.xsb");

               
                overlayimage = Texture2D.FromFile(GraphicsDevice, "content\\graphics\\images\\logo.png");

                // Handle to the "Music" category, kept in a field so other code can adjust that
                // category later.
                volcategory = audioEngine.GetCategory("Music");


                // Both resolve textures match the back buffer size, which a back buffer resolve
                // requires.
                backbuffertexture = new ResolveTexture2D(GraphicsDevice, larg, alt, 1, SurfaceFormat.Color);
                protbuffer = new ResolveTexture2D(GraphicsDevice, larg, alt, 1, SurfaceFormat.Color);

                soundfs.Close();


            // Loading always ends outside the editor, whatever the loaded level set.
            editor = false;
            // Played last, after the sound bank exists, because the cue comes from the banks built
            // above.
            Play("wind");
        }

        /// <summary>
        /// Nothing is released here.
        /// </summary>
        protected override void UnloadContent()
        {
        }



    }
}
