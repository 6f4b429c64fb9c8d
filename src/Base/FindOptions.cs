using System;

namespace Base
{
    /// <summary>
    /// 查找或替换选项。
    /// </summary>
    [Flags]
    public enum FindOptions
    {
        /// <summary>
        /// None is 0 and the next two members take 1 and 2 in order, so each member is its own bit;
        /// inserting a member above Regex would shift them.
        /// </summary>
        None,
        FindToUp, // 包含，查找方向
        IgnoreCase,
        Regex = 4,

        All = 8,
        AllOpenFiles = 128, // 包含
    }
}
