using DalteTor.Net.Exceptions;
using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.ExtremeMotion.Exercise
{
    internal class ExerciseErrorHandler
    {
		//generate methods by return value
        //for every return value set this string - this is the default 
        //string which will be printed in exception message.
        //if you wish to send specific string, add your own handlers
        //by example.
	    internal static void Handle(DALTETOR_ERROR_e returnValue, string msg)
	    {
		    switch (returnValue)
		    {
                case DALTETOR_ERROR_e.DALTETOR_ERROR_EXERCISES_MISSING_XML_FILE:
                    throw new GenericEngineErrorException(msg + " Could not find exercises xml file");
                case DALTETOR_ERROR_e.DALTETOR_ERROR_EXERCISES_XML_INVALID_VERSION:
                    throw new GenericEngineErrorException(msg + " Exercises xml file is in invalid version");
                case DALTETOR_ERROR_e.DALTETOR_ERROR_EXERCISES_XML_TAG_MISSING:
                    throw new GenericEngineErrorException(msg + " Could not find required element in exercises xml file");
                case DALTETOR_ERROR_e.DALTETOR_ERROR_EXERCISES_XML_TAG_MALFORMAT:
                    throw new GenericEngineErrorException(msg + " Configuration element in exercises xml file was in an invalid format");
                
			    default:
                    EngineErrorHandler.Handle(returnValue, msg);
				    break;
		    }
	    }
    }
}
