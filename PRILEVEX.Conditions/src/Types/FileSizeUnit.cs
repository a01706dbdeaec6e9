/*
 * Values are byte multipliers applied by Number.GetValueWithoutUnit, e.g. MB is 1048576.
 */
using System;

namespace PRILEVEX.Conditions.Types
{
    [Serializable]
    public enum FileSizeUnit: long
    {
        B = 1,
        KB = 1024,
        MB = 1024 * 1024,
        GB = 1024 * 1024 * 1024
    }
}
