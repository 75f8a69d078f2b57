/*
 * Checks how the three error handlers turn native error codes into exceptions. EngineErrorHandler
 * throws one exception type for each engine code, returns quietly on DALTETOR_ERROR_OK, and falls
 * back to GenericEngineErrorException for a code it does not know. RecognitionErrorHandler and
 * ExerciseErrorHandler turn their own file and configuration codes into a
 * GenericEngineErrorException with a fixed message. They pass every other code on and map it the
 * way the engine handler does.
 */
using System;
using DalteTor.Net.Exceptions;
using DalteTor.Net.ExtremeMotion.Exercise;
using DalteTor.Net.ExtremeMotion.Gesture;
using DalteTor.Net.Interop.Types;
using Xunit;

public class ErrorHandlerTests
{
    [Theory]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_GENERIC, typeof(GenericEngineErrorException))]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_NO_CAMERA, typeof(CameraAbsentException))]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_CAMERA_BUSY, typeof(CameraBusyException))]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_LICENSE_MISSING, typeof(MissingLicenseException))]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_LICENSE_EXPIRED, typeof(ExpiredLicenseException))]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_LICENSE_INVALID, typeof(InvalidLicenseException))]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_NOT_INITIALIZED, typeof(NotInitializedException))]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_NO_SUITABLE_CAMERA, typeof(NoSuitableCameraException))]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_INVALID_IMAGE_FORMAT, typeof(InvalidImageFormatException))]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_INVALID_IMAGE_RESOLUTION, typeof(InvalidImageResolutionException))]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_UNEXPECTED_VALUE, typeof(UnexpectedValueException))]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_EXERCISES_INVALID_ID, typeof(ExerciseIdInvalidException))]
    public void EngineErrorHandlerMapsEachFailureToItsException(object code, Type expected)
    {
        // ThrowsAny accepts any exception, so the check after it needs the exact type, not a
        // subclass. The caller's text only has to appear somewhere in the message.
        Exception e = Assert.ThrowsAny<Exception>(() => EngineErrorHandler.Handle((DALTETOR_ERROR_e)code, "call failed"));
        Assert.IsType(expected, e);
        Assert.Contains("call failed", e.Message);
    }

    [Fact]
    public void EngineErrorHandlerReturnsOnOkAndNamesUnknownCodes()
    {
        // OK must return without throwing; an exception here fails the test.
        EngineErrorHandler.Handle(DALTETOR_ERROR_e.DALTETOR_ERROR_OK, "fine");
        // 42 matches no named code. The message is the caller's text, then " errorCode = ", then
        // the raw number: "odd" gives "odd errorCode = 42".
        var e = Assert.Throws<GenericEngineErrorException>(() => EngineErrorHandler.Handle((DALTETOR_ERROR_e)42, "odd"));
        Assert.Equal("odd errorCode = 42", e.Message);
    }

    [Theory]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_GESTURES_RECOG_MISSING_XML_FILE, "Could not find meta-poses file")]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_GESTURES_RECOG_MISSING_SKL_FILE, "Could not find poses file")]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_GESTURES_RECOG_XML_TAG_MISSING, "Could not find required element in configuration file")]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_GESTURES_RECOG_XML_TAG_MALFORMAT, "Configuration element was in an invalid format")]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_GESTURES_RECOG_XML_INVALID_VERSION, "Got invalid version")]
    public void RecognitionErrorHandlerMapsFileErrors(object code, string text)
    {
        // The message must be exactly the caller's prefix, one space and the fixed text. For
        // example, "gestures:" with the missing XML file code gives "gestures: Could not find
        // meta-poses file".
        var e = Assert.Throws<GenericEngineErrorException>(() => RecognitionErrorHandler.Handle((DALTETOR_ERROR_e)code, "gestures:"));
        Assert.Equal("gestures: " + text, e.Message);
    }

    [Theory]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_EXERCISES_MISSING_XML_FILE, "Could not find exercises xml file")]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_EXERCISES_XML_INVALID_VERSION, "Exercises xml file is in invalid version")]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_EXERCISES_XML_TAG_MISSING, "Could not find required element in exercises xml file")]
    [InlineData(DALTETOR_ERROR_e.DALTETOR_ERROR_EXERCISES_XML_TAG_MALFORMAT, "Configuration element in exercises xml file was in an invalid format")]
    public void ExerciseErrorHandlerMapsFileErrors(object code, string text)
    {
        // The format is the same as for recognition: "exercise:" with the missing exercises file
        // code gives "exercise: Could not find exercises xml file".
        var e = Assert.Throws<GenericEngineErrorException>(() => ExerciseErrorHandler.Handle((DALTETOR_ERROR_e)code, "exercise:"));
        Assert.Equal("exercise: " + text, e.Message);
    }

    [Fact]
    public void FileErrorHandlersPassOtherCodesOn()
    {
        RecognitionErrorHandler.Handle(DALTETOR_ERROR_e.DALTETOR_ERROR_OK, "ok");
        ExerciseErrorHandler.Handle(DALTETOR_ERROR_e.DALTETOR_ERROR_OK, "ok");
        // NOT_INITIALIZED is not one of the recognition file codes. It must still throw the same
        // type that EngineErrorHandler maps it to.
        Assert.Throws<NotInitializedException>(() => RecognitionErrorHandler.Handle(DALTETOR_ERROR_e.DALTETOR_ERROR_NOT_INITIALIZED, "x"));
        // INVALID_ID is not a file code either. The exercise handler must throw
        // ExerciseIdInvalidException for it, as the engine handler does.
        Assert.Throws<ExerciseIdInvalidException>(() => ExerciseErrorHandler.Handle(DALTETOR_ERROR_e.DALTETOR_ERROR_EXERCISES_INVALID_ID, "x"));
    }
}
