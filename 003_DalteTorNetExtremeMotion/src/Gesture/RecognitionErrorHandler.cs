namespace DalteTor.Net.ExtremeMotion.Gesture
{
    using DalteTor.Net.Exceptions;
    using DalteTor.Net.Interop.Types;

    internal class RecognitionErrorHandler
    {
        internal static void Handle(DALTETOR_ERROR_e returnValue, string msg)
        {
            switch (returnValue)
            {
                case DALTETOR_ERROR_e.DALTETOR_ERROR_MISSING_META_POSES_FILE:
                    throw new GenericEngineErrorException(msg + " Could not find meta-poses file");

                case DALTETOR_ERROR_e.DALTETOR_ERROR_MISSING_POSES_FILE:
                    throw new GenericEngineErrorException(msg + " Could not find poses file");

                case DALTETOR_ERROR_e.DALTETOR_ERROR_ELEMENT_NOT_FOUND:
                    throw new GenericEngineErrorException(msg + " Could not find required element in configuration file");

                case DALTETOR_ERROR_e.DALTETOR_ERROR_ELEMENT_IN_WRONG_FORMAT:
                    throw new GenericEngineErrorException(msg + " Configuration element was in an invalid format");

                case DALTETOR_ERROR_e.DALTETOR_ERROR_WRONG_VERSION:
                    throw new GenericEngineErrorException(msg + " Got invalid version");

                default:
                    EngineErrorHandler.Handle(returnValue, msg);
                    break;
            }
        }

    }
}
