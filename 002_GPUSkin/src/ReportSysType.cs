/*
 * Boot steps reported through ReportMgr.Step; each value is the step id sent to the report server.
 */
public enum ReportSysType
{
    LoadQueryUrlSucc = ReportMgr.STEP_CONNECT_PHP_SERVER_SUC,
    LoadQueryUrlFail = ReportMgr.STEP_CONNECT_PHP_SERVER_FAILED,
    LoadInitCfgLzmaStart = ReportMgr.STEP_MD5_START,
    LoadInitCfgLzmaFail = ReportMgr.STEP_MD5_FAILED,
    LoadInitCfgLzmaSucc = ReportMgr.STEP_MD5_SUC,
    LoadLoginLuaLzmaStart = ReportMgr.STEP_LOGIN_LUA_START,
    LoadLoginLuaLzmaFail = ReportMgr.STEP_LOGIN_LUA_FAILED,
    LoadLoginLuaLzmaSucc = ReportMgr.STEP_LOGIN_LUA_SUC,
}
