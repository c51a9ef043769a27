/*
 * Carries a failed data operation's short status code and its tsErrorCodes value along with the
 * message. The status can be replaced later, while the error code is set only by the constructor
 * or a subclass.
 */
using System.Data;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    public class TSMarshalDataException : DataException {
        /// <summary>
        /// Leaves the status at zero and the error code at the enum's default value.
        /// </summary>
        public TSMarshalDataException() {
        }

        public TSMarshalDataException(short status, string reason, tsErrorCodes code) : base(reason) {
            statusCode = status;
            errorCode = code;
        }

        public void SetStatusCode(short status) {
            statusCode = status;
        }

        public short GetStatusCode() {
            return statusCode;
        }

        public tsErrorCodes GetErrorCode() {
            return errorCode;
        }

        // Class fields
        protected short statusCode;
        protected tsErrorCodes errorCode;
    }
}
