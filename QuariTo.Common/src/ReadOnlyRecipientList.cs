namespace QuariTo.Common
{
    using System;
    using System.Collections;
    using System.Collections.Generic;    
    
    [Serializable]
    public class ReadOnlyRecipientList : IReadOnlyRecipientList, IEnumerable<IEmailAddress>
    {
        private IRecipientList _recipientList;
        
        public ReadOnlyRecipientList(IRecipientList recipientList)
        {
            // The list is held by reference, so later changes made through it show here.
            _recipientList = recipientList;            
        }

        public IEmailAddress GetAt(int index)
        {
            return _recipientList.GetAt(index);
        }

        public bool Exists(IEmailAddress emailAddress)
        {
            return _recipientList.Exists(emailAddress);
        }

        public int Count
        {
            get { return _recipientList.Count; }
        }

        public string Format(RecipientListFormatTypeEnum type)
        {
            return _recipientList.Format(type);
        }

        public override string ToString()
        {
            // Same text as Format with DisplayNameAndEmailAddress.
            return Format(RecipientListFormatTypeEnum.DisplayNameAndEmailAddress);
        }




        //IEnumerable<IEmailAddress> Members
        public IEnumerator<IEmailAddress> GetEnumerator()
        {
            return _recipientList.GetEnumerator();
        }

        //IEnumerable Members
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _recipientList.GetEnumerator();
        }
    }
}
