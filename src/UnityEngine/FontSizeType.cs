/*
 * Names font size kinds numbered 0 to 4, with NONE as zero.
 */
using UnityEngine;

namespace UnityEngine
{
    public enum FontSizeType
    {
        NONE = 0,
        TITLE = 1,
        TITLE_SMALL = 2,
        CONTENT = 3,
        CONTENT_SMALL = 4,
    };
}
