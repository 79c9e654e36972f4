/*
 * Two nested serializable exception types report a field value outside its allowed range. Each
 * builds its whole message text once in the constructor and returns it through an overridden
 * Message property, so the text passed to the base Exception is not what callers see.
 */
using System;


namespace Nokia.RD.MessageAPI.Base
{
    [Serializable]
    public class MessageApiExceptions
    {
        #region Exceptions

        [Serializable]
        public class ValueBelowMinException : Exception
        {
            private String message;


            public override String Message
            {
                get { return message; }
            }

            /// <summary>
            /// The value and the bound arrive already formatted as strings; the message names the
            /// field, quotes the value and shows the minimum.
            /// </summary>
            public ValueBelowMinException(String field, String Value, String MinValue)
            {

                message = "Value \'" + Value + "\' in field \'" + field +
									"\' was not in range [Min] is [" + MinValue + "]";

            }

        }
        #endregion

        #region Exceptions

        [Serializable]
        public class ValueBeyondMaxException : Exception
        {
            private String message;
            

            public override String Message
            {
                get { return message; }
            }

            public ValueBeyondMaxException(String field, String Value, String MaxValue)
            {

                message = "Value \'" + Value + "\' in field \'" + field +
									"\' was not in range [Max] is [" + MaxValue.ToString() + "]";

            }
        }
        #endregion
    }
}
