using System.Collections.Generic;
using System.Collections;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Address list matched by case-insensitive address.
    /// </summary>
    public interface IRecipientList:IEnumerable<IEmailAddress>
    {
        IEmailAddress GetAt(int index);
        void Add(IEmailAddress emailAddress);
        void AddRange(IEnumerable<IEmailAddress> emailAddress);
        bool Exists(IEmailAddress emailAddress);
        void Remove(IEmailAddress emailAddress);
        int Count { get; }
        string Format(RecipientListFormatTypeEnum type);
        IRecipientList Clone();
    }
}
