/*
 * Names the known type codes found in a shortcut's id string.
 */
using System;

namespace Zenvodor.FC.AO
{
    public enum ShortcutItemType
    {
        Unknown = 0,
        TextMacro = 51081,
        NanoProgram = 53019,
        Action = 57008
    }
}
