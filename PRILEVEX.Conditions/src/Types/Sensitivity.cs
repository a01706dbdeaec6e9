/*
 * Flags let one condition accept several sensitivities, e.g. Private|Confidential is 12.
 */
using System;
using PRILEVEX.Agent;

namespace PRILEVEX.Conditions.Types
{
    [Flags]
    public enum Sensitivity
    {
        Normal = 1,
        Personal = 2,
        Private = 4,
        Confidential = 8
    }
}
