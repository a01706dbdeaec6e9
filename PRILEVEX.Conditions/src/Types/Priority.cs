/*
 * Flags let one condition accept several priorities; these values differ from the parser's codes.
 */
using System;
using PRILEVEX.Agent;

namespace PRILEVEX.Conditions.Types
{
    [Flags]
    public enum Priority
    {
        High = 1,
        Normal = 2,
        Low = 4
    }
}
