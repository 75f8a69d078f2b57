/*
 * Turns a result code from the native engine into either a silent return or a typed exception.
 * Callers can therefore wrap each engine call in Handle and continue only on success, with the
 * message they pass becoming the exception text.
 */
using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.Exceptions
{
    /// <summary>
    /// Handles errors returned from the inner engine.
    /// </summary>
    internal static class EngineErrorHandler
    {
        /// <summary>
        /// Checks the passed return value and throws in case of failure.
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="msg"></param>
        internal static void Handle(DALTETOR_ERROR_e returnValue, string msg)
        {
            // Each known failure code maps to one exception type and only OK returns normally. Any
            // code not listed here lands in default and is reported as a generic engine error.
            switch(returnValue)
            {
                case DALTETOR_ERROR_e.DALTETOR_ERROR_OK:
                    break;
                case DALTETOR_ERROR_e.DALTETOR_ERROR_GENERIC:
                    // Only the generic cases append the code. Concatenating the enum gives its
                    // name when the value is defined and its number otherwise, so an undefined
                    // value 42 yields "... errorCode = 42".
                    throw new GenericEngineErrorException(msg + " errorCode = " + returnValue);
                case DALTETOR_ERROR_e.DALTETOR_ERROR_NO_CAMERA:
                    throw new CameraAbsentException(msg);
                case DALTETOR_ERROR_e.DALTETOR_ERROR_CAMERA_BUSY:
                    throw new CameraBusyException(msg);
                case DALTETOR_ERROR_e.DALTETOR_ERROR_LICENSE_MISSING:
                    throw new MissingLicenseException(msg);
                case DALTETOR_ERROR_e.DALTETOR_ERROR_LICENSE_EXPIRED:
                    throw new ExpiredLicenseException(msg);
                case DALTETOR_ERROR_e.DALTETOR_ERROR_LICENSE_INVALID:
                    throw new InvalidLicenseException(msg);
                case DALTETOR_ERROR_e.DALTETOR_ERROR_NOT_INITIALIZED:
                    throw new NotInitializedException(msg);
                case DALTETOR_ERROR_e.DALTETOR_ERROR_NO_SUITABLE_CAMERA:
                    throw new NoSuitableCameraException(msg);
                case DALTETOR_ERROR_e.DALTETOR_ERROR_INVALID_IMAGE_FORMAT:
                    throw new InvalidImageFormatException(msg);
                case DALTETOR_ERROR_e.DALTETOR_ERROR_INVALID_IMAGE_RESOLUTION:
                    throw new InvalidImageResolutionException(msg);
                case DALTETOR_ERROR_e.DALTETOR_ERROR_UNEXPECTED_VALUE:
                    throw new UnexpectedValueException(msg);
                case DALTETOR_ERROR_e.DALTETOR_ERROR_EXERCISES_INVALID_ID:
                    throw new ExerciseIdInvalidException(msg);
                default:
                    throw new GenericEngineErrorException(msg + " errorCode = " + returnValue);
            }
        }
    }
}
