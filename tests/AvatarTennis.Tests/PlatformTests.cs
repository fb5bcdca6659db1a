/*
 * Exercises the XBLIG platform layer through its public calls: gamer sign-in and sign-out events
 * and tables, avatar animation playback and triggers, cross-promotion progress saved per gamertag,
 * and trial and purchase behaviour. A module initializer points StorageManager at a per-process
 * temporary folder before any test runs and deletes that folder when the process exits. Platform()
 * creates the platform on first use, and the tests that call it share it afterwards. Each test
 * that signs in pad Two or changes saved progress undoes that in a finally block, so later tests
 * find the starting state again.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Quasar;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Storage;
using Quasar.GameUtils.XBLIG.Avatar;
using Quasar.GameUtils.XBLIG.CrossPromotion;
using Quasar.GameUtils.XBLIG.Game;
using Quasar.Global;
using Quasar.Meshes.SkinnedBodies;
using Xunit;

namespace AvatarTennis.Tests
{
    public class PlatformTests
    {
        /// <summary>
        /// Every test of the run saves into a folder of its own, never into the user's saves.
        /// </summary>
        [ModuleInitializer]
        internal static void UseTemporaryStorage()
        {
            // The process id makes the folder unique to this run, so two test processes running at
            // once never share saves.
            string folder = Path.Combine(Path.GetTempPath(), "AvatarTennis.Tests." + Environment.ProcessId);
            // A ModuleInitializer runs when the module loads, so every later save lands here,
            // including cross-promotion progress and StartTests' config.xml.
            StorageManager.Folder = folder;
            // The cleanup runs at process exit and deletes recursively; the Exists check covers a
            // run that never saved anything.
            AppDomain.CurrentDomain.ProcessExit += delegate
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            };
        }

        /// <summary>
        /// Creates the platform with a new XNAGame only when no PlatformInterface instance exists
        /// yet, so later calls reuse it along with its signed-in gamers.
        /// </summary>
        private static XBLIGPlatformInterface Platform()
        {
            if (PlatformInterface.Instance == null)
                XBLIGPlatformInterface.Init(new XNAGame());

            return XBLIGPlatformInterface.Instance;
        }

        [Fact]
        public void SignInAndSignOutFillAndEmptyTheGamerTables()
        {
            XBLIGPlatformInterface platform = Platform();
            // The handlers write into these locals, so the asserts can check which gamer object
            // each event carried; they are subscribed before any sign-in happens.
            ISignedInGamer signedIn = null;
            ISignedInGamer signedOut = null;
            Action<PlayerIndex, ISignedInGamer> onIn = delegate(PlayerIndex p, ISignedInGamer g) { signedIn = g; };
            Action<PlayerIndex, ISignedInGamer> onOut = delegate(PlayerIndex p, ISignedInGamer g) { signedOut = g; };
            platform.SignedIn += onIn;
            platform.SignedOut += onOut;
            try
            {
                // Player1 was signed in before the platform existed.
                Assert.Equal("Player1", ((XBLIGSignedInGamer)platform.GetGamer(PlayerIndex.One)).Gamer.Gamertag);

                // Nobody on pad Two can message friends until a profile signs in there.
                Assert.False(platform.CanSendMessages(PlayerIndex.Two));
                // With no profile on pad Two, the send is refused and returns false rather than
                // throwing.
                Assert.False(platform.SendToFriends(PlayerIndex.Two, "Come and play"));

                // The asserts that follow show that index 1 signs a profile in on PlayerIndex.Two
                // and raises SignedIn before the call returns.
                platform.ShowSignIn(1, false);
                XBLIGSignedInGamer two = (XBLIGSignedInGamer)platform.GetGamer(PlayerIndex.Two);
                // Same rather than Equal: the event must pass the very object that the gamer table
                // holds.
                Assert.Same(two, signedIn);
                Assert.Equal(PlayerIndex.Two, two.PlayerIndex);
                Assert.Contains(two, platform.Gamers);
                Assert.Equal("Player2", Quasar.GameUtils.Player.Player.GetPlayerName(PlayerIndex.Two));

                // Signing out through the framework's SignedInGamer instead of the platform checks
                // that the platform reacts to a sign-out it did not start.
                SignedInGamer.SignOut(PlayerIndex.Two);
                Assert.Same(two, signedOut);
                Assert.Null(platform.GetGamer(PlayerIndex.Two));
                Assert.DoesNotContain(two, platform.Gamers);
                // Once pad Two has no gamer, the name lookup falls back to GuestName.
                Assert.Equal(Quasar.GameUtils.Player.Player.GuestName, Quasar.GameUtils.Player.Player.GetPlayerName(PlayerIndex.Two));
            }
            finally
            {
                // Runs even after a failed assert, so pad Two is empty again and these handlers no
                // longer touch the shared platform in later tests.
                SignedInGamer.SignOut(PlayerIndex.Two);
                platform.SignedIn -= onIn;
                platform.SignedOut -= onOut;
            }
        }

        [Fact]
        public void AnimationPlaceholderLoadsAndLoopsOnAnAvatar()
        {
            CustomAvatarAnimation idle = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Idle");
            // The placeholder clip holds one frame track for each avatar bone.
            Assert.Equal(AvatarAnimationPlayer.BoneCount, idle.Frames.Length);

            Avatar avatar = new Avatar(new AvatarDescription(new byte[8]));
            // The avatar is given its own Timer so that the loop below can advance time for it by
            // hand.
            avatar.Timer = new Timer();
            Assert.True(avatar.IsLoaded);

            avatar.StartAnimation(idle, true);
            // 30 ticks of 1/30 s add up to one second of playback; the clip loops, so it is still
            // the current animation afterwards.
            for (int i = 0; i < 30; i++)
            {
                avatar.Timer.Clock(1f / 30f);
                avatar.Update();
            }

            Assert.Same(idle, avatar.CurrentCustomAnimation);
            // After a full second of looping, the placeholder leaves the neck bone at identity.
            Assert.Equal(Matrix.Identity, avatar.GetBone(AvatarBone.Neck));
        }

        /// <summary>
        /// Looping passes the 0.5 s trigger twice within 2.2 s; played once, the clip passes it
        /// only once.
        /// </summary>
        [Theory]
        [InlineData(true, 2)]
        [InlineData(false, 1)]
        public void AnimationTriggersFireEachTimeTheirMomentIsPassed(bool loop, int expected)
        {
            // 31 frames at 30 frames per second: a loop lasts 1 s; the trigger is at 0.5 s.
            AvatarFrame[] frames = new AvatarFrame[AvatarAnimationPlayer.BoneCount];
            // Every bone gets 31 default keys, so that only the frame count and the trigger matter
            // to the test.
            for (int bone = 0; bone < frames.Length; bone++)
            {
                frames[bone].rotation = new Quaternion[31];
                frames[bone].translation = new Vector3[31];
            }
            AnimationClip.Trigger[] triggers = { new AnimationClip.Trigger("Step", 0.5f, 0) };
            // The clip uses the same 31 frames for bones and expressions.
            CustomAvatarAnimation animation = new CustomAvatarAnimation(frames, 31, new AvatarExpression[31], triggers);

            Avatar avatar = new Avatar(new AvatarDescription(new byte[8]));
            avatar.Timer = new Timer();
            int steps = 0;
            // The handler checks the trigger's name and counts each time it fires.
            avatar.OnAnimationTrigger += delegate(string name, Vector3 position)
            {
                Assert.Equal("Step", name);
                steps++;
            };

            avatar.StartAnimation(animation, loop);
            // 22 ticks of 0.1 s make 2.2 s. Looping, the trigger is passed at 0.5 s and at 1.5 s,
            // and 2.5 s is never reached, which gives 2. Not looping, the clip ends at 1 s, which
            // gives 1.
            for (int i = 0; i < 22; i++)
            {
                avatar.Timer.Clock(0.1f);
                avatar.Update();
            }

            Assert.Equal(expected, steps);
        }

        [Fact]
        public void CrossPromotionProgressSavesAndLoadsBackPerGamertagAndCodesAreRefused()
        {
            XBLIGPlatformInterface platform = Platform();
            CrossPromotionManager.Init();
            CrossPromotionManager manager = CrossPromotionManager.Instance;
            // Progress is fetched before the try block so that the finally block can relock and
            // save it.
            PlayerCrossPromotion progress = manager.GetPlayerProgress(PlayerIndex.One);
            try
            {
                // Exactly two promoted games are configured.
                Assert.Equal(2, manager.Games.Count);
                Assert.False(manager.IsUnlocked(PlayerIndex.One, "NinjaShowdown"));

                CrossPromotionGame unlocked;
                // A code is refused: the call returns false and leaves the out value null.
                Assert.False(manager.TryUnlockGame(PlayerIndex.One, "NINJA-1234", out unlocked));
                Assert.Null(unlocked);
                string code;
                Assert.False(manager.GetUnlockCode(PlayerIndex.One, out code));

                progress.UnlockGame("NinjaShowdown");
                progress.Save(false);
                // Loading afresh from storage shows that the unlock was written to the temporary
                // folder, not only held in memory.
                Assert.True(PlayerCrossPromotion.Load(PlayerIndex.One).GetGame("NinjaShowdown").Unlocked);

                // Player2 signing in on pad Two gets their own progress, not Player1's.
                platform.ShowSignIn(1, false);
                // Progress on pad Two is keyed by the new gamertag, Player2, so Player1's unlock
                // does not carry over.
                Assert.Equal("Player2", manager.GetPlayerProgress(PlayerIndex.Two).Gamertag);
                Assert.False(manager.IsUnlocked(PlayerIndex.Two, "NinjaShowdown"));
                // The overload that takes no pad reports the game as unlocked because Player1 has
                // it.
                Assert.True(manager.IsUnlocked("NinjaShowdown"));
            }
            finally
            {
                SignedInGamer.SignOut(PlayerIndex.Two);
                // Relocking and saving restores the stored progress, so reruns and other tests
                // find the game locked again.
                progress.GetGame("NinjaShowdown").Relock();
                progress.Save(false);
            }
        }

        [Fact]
        public void TheGameIsATrialAndTryBuyShowsThePurchaseError()
        {
            XBLIGPlatformInterface platform = Platform();
            Assert.True(platform.IsTrial);
            // In the trial, the plain overload only reports failure.
            Assert.False(platform.TryBuy(PlayerIndex.One));

            // The platform writes dialogs to the console as "Dialog: title | text" lines, so the
            // output is captured to check them.
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                // The overload that takes a layout also shows the purchase error dialog.
                platform.TryBuy(PlayerIndex.One, new Quasar.GUI.Layout("Test", "Test", "Game"));
            }
            finally
            {
                // The console is restored before the assert, so a failure does not leave it
                // redirected.
                Console.SetOut(console);
            }
            Assert.Contains("Dialog: D'oh! | This profile can't buy content.", output.ToString());

            // Only a test may set the game as bought; the platform follows it at once.
            Guide.SetBought(true);
            try
            {
                // IsTrial reads the bought flag live, with no restart or reload.
                Assert.False(platform.IsTrial);
            }
            finally
            {
                // The flag is reset so that other tests still see a trial.
                Guide.SetBought(false);
            }
        }
    }
}
