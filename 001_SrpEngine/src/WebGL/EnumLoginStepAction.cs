namespace SrpEngine.WebGL
{
    /// <summary>
    /// The login steps at which the alias atlases change: the login atlas is used until the start
    /// button is pressed, the novice atlases from then on until the game scene is entered.
    /// </summary>
    public static class EnumLoginStepAction
    {
        public const WebGLGameEngineEvent.LoginStepAction ChangeTable_Login = WebGLGameEngineEvent.LoginStepAction.LoginStep_OpenLoginView;
        public const WebGLGameEngineEvent.LoginStepAction ChangeTable_First = WebGLGameEngineEvent.LoginStepAction.LoginStep_StartGame;
        public const WebGLGameEngineEvent.LoginStepAction ChangeTable_Second = WebGLGameEngineEvent.LoginStepAction.LoginStep_EnterGameScene;
    }
}
