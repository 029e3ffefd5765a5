/*
 * Defines the shapes of deserialised responses: an error wrapper, and address results as a list of
 * DPA entries with error and fault objects.
 */
using System.Collections.Generic;

namespace OS
{
    #region ERROR RESPONSE

    public class ErrorResponse
    {
        public error error;
    }

    #endregion

    #region ADDRESS RESPONSE

    public class AddressAPI
    {
        public List<DPA> results;
        public error error;
        public fault fault;
    }

    #endregion
}
