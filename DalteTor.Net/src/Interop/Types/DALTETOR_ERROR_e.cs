namespace DalteTor.Net.Interop.Types
{
    /* DALTETOR API error codes */
    internal enum DALTETOR_ERROR_e
    {
        DALTETOR_ERROR_OK            = 0,     /* Successful operation */
        DALTETOR_ERROR_GENERIC       = 1,     /* Generic Error */
        DALTETOR_ERROR_CAMERA_BUSY   = 2,     /* in use */
        DALTETOR_ERROR_NO_CAMERA     = 3,     /* camera not plugged in or already in use by some other program */
        DALTETOR_ERROR_NO_CAMERA_CONFIGURED  = 4, /* camera is plugged in but can't find appropriate camera configuration file */
        DALTETOR_ERROR_NOT_INITIALIZED       = 5, /* Engine object was not created yet */
        DALTETOR_ERROR_BAD_FILENAME  = 6,     /* file does not exist or empty */
        DALTETOR_ERROR_HANDLE        = 7,     /* bad handle */
        DALTETOR_ERROR_NOT_IMPLEMENTED  = 8,       /* functionality not implemented yet */
        DALTETOR_ERROR_NO_SUITABLE_CAMERA = 9, /* Can't find a suitable camera with desired properties */
        DALTETOR_ERROR_INVALID_STATE = 11, /* Attempt operations in engine when engine is in some invallid state. For example: invalid configuration */
        DALTETOR_ERROR_INVALID_VIDEO_SOURCE = 12, /* Invallid video source */

        DALTETOR_ERROR_LICENSE_INVALID = 13,  /* Specified file exists but doesn't contain valid license */
        DALTETOR_ERROR_LICENSE_MISSING = 14,  /* License file not found */
        DALTETOR_ERROR_LICENSE_EXPIRED = 15,  /* Specified license file contains valid but expired license */

        DALTETOR_ERROR_BUFFER_OVERFLOW = 17, /* Insufficient buffer size */
        DALTETOR_ERROR_BUFFER_UNDERFLOW = 18, /* Insufficient data in buffer */

        DALTETOR_ERROR_UNEXPECTED_VALUE = 20,      /* Unexpected value by server                     */
        DALTETOR_ERROR_NULL_VALUE = 21,            /* Pointer that shouldn't be null is null         */
        DALTETOR_ERROR_INVALID_IMAGE_FORMAT = 30,  /* Provided image format is not suitable          */
        DALTETOR_ERROR_INVALID_IMAGE_RESOLUTION = 31, /* Resolution required by SDK client isn't supported by active camera  */
        DALTETOR_ERROR_COMMUNICATION = 40,         /* Error in SDK client - server communication     */

/************************ Fatals **************/
/***** Ini file parsing errors */
        DALTETOR_ERROR_INI_NO_FILE   	        = 101,
        DALTETOR_ERROR_INI_BAD_LINE	          = 102,
        DALTETOR_ERROR_INI_BAD_VALIDATION      = 103,
        DALTETOR_ERROR_INI_BAD_BOUNDS          = 104,
        DALTETOR_ERROR_INI_BAD_ACTIVATION      = 105,
        DALTETOR_ERROR_INI_BAD_AZ_WIDTH        = 106,
        DALTETOR_ERROR_INI_BAD_AZ_HEIGHT       = 107,
        DALTETOR_ERROR_INI_BAD_MIN_AZ_BUFFER   = 108,
        DALTETOR_ERROR_INI_BAD_MIN_KILL_ZONE   = 109,
        DALTETOR_ERROR_INI_BAD_OC_TIME         = 110,
        DALTETOR_ERROR_INI_BAD_OCO_TIME        = 111,
        DALTETOR_ERROR_INI_BAD_SWIPE_MAX_TIME  = 112,
        DALTETOR_ERROR_INI_BAD_SWIPE_MIN_DISTANCE  = 113,
        DALTETOR_ERROR_INI_BAD_SWIPE_MAX_ANGLE     = 114,
        DALTETOR_ERROR_INI_BAD_WAVE_MIN_STATIC_TIME     = 116,
        DALTETOR_ERROR_INI_BAD_WAVE_MIN_STROKES_NUMBER  = 117,
        DALTETOR_ERROR_INI_BAD_WAVE_MIN_TRAJECTORY      = 118,
        DALTETOR_ERROR_INI_BAD_WAVE_MAX_TRAJECTORY      = 119,
        DALTETOR_ERROR_INI_BAD_WAVE_MAX_TIME            = 120,
        DALTETOR_ERROR_INI_BAD_ZOOM_MIN_CHANGE          = 121,
        DALTETOR_ERROR_INI_BAD_ZOOM_DURATION            = 122,
        DALTETOR_ERROR_INI_BAD_CIRCLE_MIN_RADIUS        = 123,
        DALTETOR_ERROR_INI_BAD_CIRCLE_MAX_TIME          = 124,
        DALTETOR_ERROR_INI_BAD_WARN_CLOSE_TO_EDGE       = 125,
        DALTETOR_ERROR_INI_BAD_SWIPE_UD_MAX_ANGLE       = 126,
        DALTETOR_ERROR_INI_BAD_SWIPE_UD_MAX_TIME        = 127,
        DALTETOR_ERROR_INI_BAD_SWIPE_UD_MIN_VELOCITY    = 128,
        DALTETOR_ERROR_INI_REDUCE_FPS                   = 129,
        DALTETOR_ERROR_INI_BAD_FIST_UP_THRESH_FACTOR    = 130,
        DALTETOR_ERROR_INI_BAD_FIST_UP_LIGHTNING_PARAM  = 131,
        DALTETOR_ERROR_INI_BAD_FIST_UP_MAX_TIME_PARAM   = 132,
        DALTETOR_ERROR_INI_UNSHARP_FILTER_COEF          = 133,
        DALTETOR_ERROR_INI_BAD_CARELESS_SWIPE_OPPOSITE_DIR_FLAG  = 134,
        DALTETOR_ERROR_INI_STREAH_K                    =  135,
        DALTETOR_ERROR_INI_STREAH_W                    =  136,
        DALTETOR_ERROR_INI_DELAY_TIME_AFTER_FIST_UP          = 137,
        DALTETOR_ERROR_INI_DELAY_TIME_AFTER_CARELESS_SWIPE   = 138,


/*** Gesture recognition library errors */
        DALTETOR_ERROR_GESTURES_RECOG_MISSING_XML_FILE         = 190, /* "DALTETOR Gesture control data file" not found */
        DALTETOR_ERROR_GESTURES_RECOG_MISSING_SKL_FILE         = 191, /* "DALTETOR Skeletal model specification data file (SKL file)" not found */
        DALTETOR_ERROR_GESTURES_RECOG_XML_TAG_MISSING          = 192, /* xml element or attribute not found*/
        DALTETOR_ERROR_GESTURES_RECOG_XML_TAG_MALFORMAT        = 193, /* xml element or attribute has wrong format or extra syntaxis */
        DALTETOR_ERROR_GESTURES_RECOG_XML_INVALID_VERSION      = 194, /* version of data file not supported any more */
        DALTETOR_ERROR_GESTURES_RECOG_XML_INVALID_VALUE        = 195, /* xml element or attribute has invalid value */


/********* Least Trasform Errors  ***************/

      DALTETOR_ERROR_LTINI_BAD_SPEED_BASED          = 200,
      DALTETOR_ERROR_LTINI_BAD_LOCTRANS_DISABLE    = 201,
      DALTETOR_ERROR_LTINI_BAD_SUSP_TIME           = 202,
      DALTETOR_ERROR_LTINI_BAD_SUSP_DIST_X         = 203,
      DALTETOR_ERROR_LTINI_BAD_SUSP_DIST_Y         = 204,
      DALTETOR_ERROR_LTINI_BAD_SPEED_MUL1          = 205,
      DALTETOR_ERROR_LTINI_BAD_SPEED_MUL2          = 206,
      DALTETOR_ERROR_LTINI_BAD_SPEED_MUL3          = 207,
      DALTETOR_ERROR_LTINI_BAD_SPEED_MUL4          = 208,
      DALTETOR_ERROR_LTINI_BAD_SPEED_MUL5          = 209,
      DALTETOR_ERROR_LTINI_BAD_SPEED_MUL6          = 210,
      DALTETOR_ERROR_LTINI_BAD_SPEED_TH1           = 211,
      DALTETOR_ERROR_LTINI_BAD_SPEED_TH2           = 212,
      DALTETOR_ERROR_LTINI_BAD_SPEED_TH3           = 213,
      DALTETOR_ERROR_LTINI_BAD_SPEED_TH4           = 214,
      DALTETOR_ERROR_LTINI_BAD_SPEED_TH5           = 215,
      DALTETOR_ERROR_LTINI_NOT_LT_PARAM            = 216,


/*** Exercises errors ******************************/
DALTETOR_ERROR_EXERCISES_MISSING_XML_FILE              = 220,  /* "DALTETOR Exercises data file" not found */
DALTETOR_ERROR_EXERCISES_XML_INVALID_VERSION           = 221,  /* version of data file not supported any more */
DALTETOR_ERROR_EXERCISES_XML_TAG_MISSING               = 222,  /* xml element or attribute not found*/
DALTETOR_ERROR_EXERCISES_XML_TAG_MALFORMAT             = 223,  /* xml element or attribute has wrong format or extra syntaxis */
DALTETOR_ERROR_EXERCISES_XML_INVALID_VALUE             = 224,  /* xml element or attribute has invalid value */
DALTETOR_ERROR_EXERCISES_INVALID_ID                    = 225,


      DALTETOR_ERROR_INI_USE_FACE_DETECTION_FLG           = 300,
      DALTETOR_ERROR_INI_PALM_DETECTION_FACE_FLTR_FLG     = 301,

      DALTETOR_ERROR_TOO_MANY_WARNINGS = 401,

      DALTETOR_ERROR_MD_BUF_OUT_OF_SPACE = 500,


      DALTETOR_ERROR_CAM_ACQ_GENERIC            = 1000, /* error either from camera or acquisition thread */
      DALTETOR_ERROR_CAM_ACQ_EMPTY_POINTER      = 1001, /* pointer to camera object is empty */
      DALTETOR_ERROR_CAM_ACQ_NOT_SUPPORTED      = 1002, /* functionality not supported.*/

      DALTETOR_ERROR_FILE_READER_GENERIC        = 1100, /* error in file reader */

      DALTETOR_ERROR_NO_SKL_TRACKED             = 2000, /* SKL tracker has lost tracking */

      DALTETOR_ERROR_STARTING_FILEWRITER        = 3000, /* error while starting record file */
    };
}
