/*
 * Turns a gesture-recognition error code into an exception. Five recognition-specific codes each
 * throw GenericEngineErrorException with the caller's message plus a fixed explanation, and every
 * other code goes to EngineErrorHandler.Handle.
 */
namespace DalteTor.Net.ExtremeMotion.Gesture
{
    using DalteTor.Net.Exceptions;
    using DalteTor.Net.Interop.Types;

    internal class RecognitionErrorHandler
    {
        /// <summary>
        /// msg is a prefix followed by a space and the explanation, so "Init failed" with a missing
        /// poses file gives "Init failed Could not find poses file".
        /// </summary>
        internal static void Handle(DALTETOR_ERROR_e returnValue, string msg)
        {
            switch (returnValue)
            {
                case DALTETOR_ERROR_e.DALTETOR_ERROR_GESTURES_RECOG_MISSING_XML_FILE:
                    throw new GenericEngineErrorException(msg + " Could not find meta-poses file");

                case DALTETOR_ERROR_e.DALTETOR_ERROR_GESTURES_RECOG_MISSING_SKL_FILE:
                    throw new GenericEngineErrorException(msg + " Could not find poses file");

                case DALTETOR_ERROR_e.DALTETOR_ERROR_GESTURES_RECOG_XML_TAG_MISSING:
                    throw new GenericEngineErrorException(msg + " Could not find required element in configuration file");

                case DALTETOR_ERROR_e.DALTETOR_ERROR_GESTURES_RECOG_XML_TAG_MALFORMAT:
                    throw new GenericEngineErrorException(msg + " Configuration element was in an invalid format");

                case DALTETOR_ERROR_e.DALTETOR_ERROR_GESTURES_RECOG_XML_INVALID_VERSION:
                    throw new GenericEngineErrorException(msg + " Got invalid version");

                default:
                    // For codes outside the five, EngineErrorHandler decides what happens,
                    // including whether anything is thrown.
                    EngineErrorHandler.Handle(returnValue, msg);
                    break;
            }
        }

    }
}
