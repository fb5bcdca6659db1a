// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Sections;

namespace Quasar.GameUtils.Game
{
    public abstract class BaseGame : System.IDisposable
    {
        protected BaseGame(string containerName, bool b) { throw new NotImplementedException(); }
        public const int CareerSectionId = 8;
        public const int ExtrasSectionId = 9;
        public const int LoadingStageSectionId = 5;
        public const int LogoSectionId = 1;
        public const int MainMenuSectionId = 3;
        public const int SettingsSectionId = 7;
        public const int StageSetupSectionId = 4;
        public GameSection CurrentGameSection { get; }
        public static BaseGame Instance { get; }
        public GameSection NextGameSection { get; set; }
        public int NextGameSectionId { get; set; }
        protected void AddExtraSection(GameSection section) { throw new NotImplementedException(); }
        public void ClearStorageDevices() { throw new NotImplementedException(); }
        public virtual void Dispose() { throw new NotImplementedException(); }
        public void ErrorFound(Exception ex) { throw new NotImplementedException(); }
        public void FinishGame() { throw new NotImplementedException(); }
        public virtual GameSection GetSection(int sectionId) { throw new NotImplementedException(); }
        public virtual void GoToMainScreen() { throw new NotImplementedException(); }
        public virtual void InitGame() { throw new NotImplementedException(); }
        protected virtual bool IsMenuState(int state) { throw new NotImplementedException(); }
        protected virtual bool IsSignInSafe(PlayerIndex playerIndex, int state) { throw new NotImplementedException(); }
        public virtual void LoadConfig() { throw new NotImplementedException(); }
        protected virtual void LoadSection(GameSection section, bool initSection) { throw new NotImplementedException(); }
        protected virtual void LoadTemplate() { throw new NotImplementedException(); }
        public virtual void MainLoop() { throw new NotImplementedException(); }
        protected virtual void PreloadThings() { throw new NotImplementedException(); }
        protected void RemoveExtraSection(GameSection section) { throw new NotImplementedException(); }
        public void WaitForPreloadFinish(bool b) { throw new NotImplementedException(); }
        protected void preloadAssetDir(string directory, bool b1, bool b2) { throw new NotImplementedException(); }
    }
}
