using System.Collections;
using System.Collections.Generic;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Fork collection: Rule forks have unique keys, and there is at most one NoModification fork.
    /// </summary>
    public interface IEmailMessageForkList:IEnumerable<IEmailMessageFork>
    {
        int Count { get; }
        void Add(IEmailMessageFork fork);

        /// <summary>
        /// Deletes the specified fork from the list.
        /// </summary>
        void Delete(IEmailMessageFork fork);
        bool Exists(EmailMessageForkTypeEnum type);
        bool Exists(string key);
        IEmailMessageFork Get(EmailMessageForkTypeEnum type);
        IEmailMessageFork Get(string key);
    }
}
