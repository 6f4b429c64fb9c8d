/*
 * Lists the upgrade modes; Config.Folder treats 自动 apart from the rest.
 */
namespace EVRATRA.Tools.Upgrade.AutoUG.Base
{
    /// <summary>
    /// 升级方式
    /// </summary>
    public enum UpdateType
    {
        手动, 自动,手动Exe,
        NULL
    }
}
