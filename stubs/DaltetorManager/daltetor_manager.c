/*
 * Plain stand-in for the native tracking engine "DaltetorManager" and its camera, which these
 * machines lack. It exports only the functions the managed library calls, with the layouts of
 * Interop/Types. A camera thread makes one frame about every 33 ms; what the camera "sees" is read
 * afresh for every frame from a text scene file (DALTETOR_SCENE, else scene.txt in the working
 * directory), one item a line:
 *   skeleton <state> <proximity> <headAngle>
 *   joint <jointType> <x> <y> <z> <imgX> <imgY> <jointTrackingState>
 *   gesture <type> <id> <description> [<region or arms angle>]
 *   exercise <detections> <description> [<jsonParams>]
 *   warning <DALTETOR_WARNING_e code>
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define API __attribute__((visibility("default")))

enum {
    ERROR_OK = 0,
    ERROR_NOT_INITIALIZED = 5,
    ERROR_UNEXPECTED_VALUE = 20,
    ERROR_GESTURES_RECOG_MISSING_XML_FILE = 190,
    ERROR_EXERCISES_INVALID_ID = 225
};

enum { STREAM_IMAGE, STREAM_SKELETON, STREAM_EXERCISE, STREAM_GESTURES, STREAM_COUNT };

#define QUEUE_DEPTH 8
#define MAX_CLIENTS 8
#define JOINT_COUNT 20
#define MAX_WARNINGS 32
#define GESTURE_INTS 1024
#define GESTURE_DESCRIPTION_BYTES 128
#define LAST_EXERCISE_TYPE 28
#define CALIBRATING_FRAMES 15
#define FRAME_INTERVAL_MS 33

enum { TRACKING_NOT_TRACKED = 1, TRACKING_CALIBRATING = 2 };
enum { EXERCISE_NOT_ANALYZING = 1, EXERCISE_ANALYZING = 3 };
enum { GESTURE_HEAD_POSITION = 1, GESTURE_WINGS = 3 };

typedef struct {
    uint16_t width;
    uint16_t height;
    int32_t stride;
    uint16_t bitsPerPixel;
    uint32_t format;
    uint16_t rotationCode;
} SImageInfo;

typedef struct {
    uint32_t type;
    uint32_t frameId;
    uint32_t timestamp;
    uint32_t size;
} FrameHeader;

typedef struct {
    uint32_t width;
    uint32_t height;
    int32_t stride;
    uint16_t bitCount;
    uint32_t fccFormat;
    uint32_t imageSize;
    uint32_t rotationCode;
} ImageDescriptor;

typedef struct {
    FrameHeader header;
    ImageDescriptor imageDescriptor;
    void *imageDataPtrDummy;
} RawImageFrame;

typedef struct {
    float x, y, z, imgX, imgY;
    int32_t jointType;
    int32_t jointTrackingState;
} Joint;

typedef struct {
    int32_t state;
    int32_t skeletonId;
    float skeletonProximity;
    int32_t headAngle;
    Joint joints[JOINT_COUNT];
} Skeleton;

typedef struct {
    FrameHeader header;
    int32_t numOfSkeletons;
    void *skeletonDataPtrDummy;
    Skeleton skeletonData[1];
} SkeletonFrame;

typedef struct {
    FrameHeader header;
    int32_t exerciseType;
    uint32_t exerciseId;
    int32_t exerciseState;
    uint32_t exerciseDetections;
    char description[64];
    char jsonParams[256];
} ExerciseFrame;

typedef struct {
    FrameHeader header;
    int32_t numOfGestures;
    void *gesturesPtrDummy;
    int32_t gesturesPtrArray[GESTURE_INTS];
} GesturesFrame;

typedef void (*Callback)(uint32_t streamType, uint32_t frameId, uint32_t frameSize);

typedef struct {
    int id;
    Callback callbacks[STREAM_COUNT];
} Client;

/* One queue a stream: frames (and, for the image stream, their pixels) oldest first. */
typedef struct {
    void *frames[QUEUE_DEPTH];
    uint8_t *pixels[QUEUE_DEPTH];
    int head;
    int count;
} Queue;

/* What the camera sees in one frame. */
typedef struct {
    SkeletonFrame skeleton;
    ExerciseFrame exercise;
    GesturesFrame gestures;
    int64_t warnings[MAX_WARNINGS];
    int warningCount;
} Scene;

static pthread_mutex_t state_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_mutex_t callback_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t stop_signal = PTHREAD_COND_INITIALIZER;
static pthread_t camera_thread;
static int initialized, started, stopping;
static SImageInfo image_info;
static uint32_t image_size;
static uint8_t *last_image;
static uint32_t frame_id;
static struct timespec init_time;
static int calibrating_frames;
static int exercise_chosen;
static uint32_t exercise_id;
static int64_t latest_warnings[MAX_WARNINGS];
static int latest_warning_count;
static Queue queues[STREAM_COUNT];
static Client clients[MAX_CLIENTS];
static int next_client_id = 1;

static const size_t frame_sizes[STREAM_COUNT] = {
    sizeof(RawImageFrame), sizeof(SkeletonFrame), sizeof(ExerciseFrame), sizeof(GesturesFrame)
};

static void queue_clear(Queue *q)
{
    for (int i = 0; i < q->count; i++) {
        int slot = (q->head + i) % QUEUE_DEPTH;
        free(q->frames[slot]);
        free(q->pixels[slot]);
    }
    q->head = 0;
    q->count = 0;
}

/* Takes ownership of frame and pixels; drops the oldest frame when the queue is full. */
static void queue_push(Queue *q, void *frame, uint8_t *pixels)
{
    if (q->count == QUEUE_DEPTH) {
        free(q->frames[q->head]);
        free(q->pixels[q->head]);
        q->head = (q->head + 1) % QUEUE_DEPTH;
        q->count--;
    }
    int slot = (q->head + q->count) % QUEUE_DEPTH;
    q->frames[slot] = frame;
    q->pixels[slot] = pixels;
    q->count++;
}

static void *copy_of(const void *data, size_t size)
{
    void *copy = malloc(size);
    memcpy(copy, data, size);
    return copy;
}

static uint32_t elapsed_ms(void)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (uint32_t)((now.tv_sec - init_time.tv_sec) * 1000 + (now.tv_nsec - init_time.tv_nsec) / 1000000);
}

static void copy_text(char *target, size_t capacity, const char *text)
{
    snprintf(target, capacity, "%s", text);
}

static void add_gesture(GesturesFrame *frame, int *next, int type, int id, const char *description, int extra)
{
    int needed = 2 + GESTURE_DESCRIPTION_BYTES / 4 + 1;
    if (*next + needed > GESTURE_INTS)
        return;
    frame->gesturesPtrArray[(*next)++] = type;
    frame->gesturesPtrArray[(*next)++] = id;
    copy_text((char *)&frame->gesturesPtrArray[*next], GESTURE_DESCRIPTION_BYTES, description);
    *next += GESTURE_DESCRIPTION_BYTES / 4;
    if (type == GESTURE_HEAD_POSITION || type == GESTURE_WINGS)
        frame->gesturesPtrArray[(*next)++] = extra;
}

/* Reads the scene file; a missing file is an empty scene. */
static void read_scene(Scene *scene)
{
    memset(scene, 0, sizeof(*scene));
    scene->skeleton.skeletonData[0].state = TRACKING_NOT_TRACKED;

    const char *path = getenv("DALTETOR_SCENE");
    FILE *file = fopen(path && *path ? path : "scene.txt", "r");
    if (!file)
        return;

    /* Gestures go behind one pointer slot each, so they are gathered first and written last. */
    struct { int type, id, extra; char description[GESTURE_DESCRIPTION_BYTES]; } gestures[64];
    int gestureCount = 0;
    char line[512];
    while (fgets(line, sizeof(line), file)) {
        char word[32], text[sizeof(scene->exercise.description)];
        int offset = 0;
        if (sscanf(line, "%31s %n", word, &offset) < 1)
            continue;
        const char *rest = line + offset;
        Skeleton *skeleton = &scene->skeleton.skeletonData[0];
        if (strcmp(word, "skeleton") == 0) {
            int state = 0, headAngle = 0;
            float proximity = 0;
            sscanf(rest, "%d %f %d", &state, &proximity, &headAngle);
            scene->skeleton.numOfSkeletons = 1;
            skeleton->state = state;
            skeleton->skeletonId = 1;
            skeleton->skeletonProximity = proximity;
            skeleton->headAngle = headAngle;
        } else if (strcmp(word, "joint") == 0) {
            Joint joint = {0};
            if (sscanf(rest, "%d %f %f %f %f %f %d", &joint.jointType, &joint.x, &joint.y, &joint.z,
                       &joint.imgX, &joint.imgY, &joint.jointTrackingState) == 7 &&
                joint.jointType >= 0 && joint.jointType < JOINT_COUNT)
                skeleton->joints[joint.jointType] = joint;
        } else if (strcmp(word, "gesture") == 0 && gestureCount < 64) {
            int extra = 0;
            if (sscanf(rest, "%d %d %127s %d", &gestures[gestureCount].type, &gestures[gestureCount].id,
                       gestures[gestureCount].description, &extra) >= 3) {
                gestures[gestureCount].extra = extra;
                gestureCount++;
            }
        } else if (strcmp(word, "exercise") == 0) {
            unsigned detections = 0;
            int used = 0;
            if (sscanf(rest, "%u %63s %n", &detections, text, &used) >= 2) {
                scene->exercise.exerciseDetections = detections;
                copy_text(scene->exercise.description, sizeof(scene->exercise.description), text);
                if (used > 0) {
                    copy_text(scene->exercise.jsonParams, sizeof(scene->exercise.jsonParams), rest + used);
                    scene->exercise.jsonParams[strcspn(scene->exercise.jsonParams, "\r\n")] = '\0';
                }
            }
        } else if (strcmp(word, "warning") == 0 && scene->warningCount < MAX_WARNINGS) {
            long long code;
            if (sscanf(rest, "%lld", &code) == 1)
                scene->warnings[scene->warningCount++] = code;
        }
    }
    fclose(file);

    int next = gestureCount * (int)(sizeof(void *) / 4);
    for (int i = 0; i < gestureCount && next < GESTURE_INTS; i++) {
        add_gesture(&scene->gestures, &next, gestures[i].type, gestures[i].id, gestures[i].description,
                    gestures[i].extra);
        scene->gestures.numOfGestures++;
    }
}

static void set_header(FrameHeader *header, int stream, uint32_t id, uint32_t timestamp)
{
    header->type = stream;
    header->frameId = id;
    header->timestamp = timestamp;
    header->size = (uint32_t)frame_sizes[stream];
}

/* Makes one frame: queues it on each stream that gets one and reports which did. */
static int make_frame(Scene *scene, uint32_t *id)
{
    int made = 1 << STREAM_IMAGE;
    uint32_t timestamp = elapsed_ms();
    *id = ++frame_id;

    RawImageFrame image = {0};
    set_header(&image.header, STREAM_IMAGE, *id, timestamp);
    image.imageDescriptor.width = image_info.width;
    image.imageDescriptor.height = image_info.height;
    image.imageDescriptor.stride = image_info.stride;
    image.imageDescriptor.bitCount = image_info.bitsPerPixel;
    image.imageDescriptor.fccFormat = image_info.format;
    image.imageDescriptor.imageSize = image_size;
    image.imageDescriptor.rotationCode = image_info.rotationCode;
    uint8_t *pixels = calloc(1, image_size ? image_size : 1);
    if (last_image)
        memcpy(pixels, last_image, image_size);
    queue_push(&queues[STREAM_IMAGE], copy_of(&image, sizeof(image)), pixels);

    memcpy(latest_warnings, scene->warnings, sizeof(latest_warnings));
    latest_warning_count = scene->warningCount;

    if (!started)
        return made;

    set_header(&scene->skeleton.header, STREAM_SKELETON, *id, timestamp);
    if (calibrating_frames > 0) {
        calibrating_frames--;
        scene->skeleton.skeletonData[0].state = TRACKING_CALIBRATING;
    }
    queue_push(&queues[STREAM_SKELETON], copy_of(&scene->skeleton, sizeof(SkeletonFrame)), NULL);

    set_header(&scene->exercise.header, STREAM_EXERCISE, *id, timestamp);
    scene->exercise.exerciseType = (int32_t)exercise_id;
    scene->exercise.exerciseId = exercise_id;
    scene->exercise.exerciseState = exercise_chosen ? EXERCISE_ANALYZING : EXERCISE_NOT_ANALYZING;
    queue_push(&queues[STREAM_EXERCISE], copy_of(&scene->exercise, sizeof(ExerciseFrame)), NULL);

    set_header(&scene->gestures.header, STREAM_GESTURES, *id, timestamp);
    queue_push(&queues[STREAM_GESTURES], copy_of(&scene->gestures, sizeof(GesturesFrame)), NULL);
    return made | (1 << STREAM_SKELETON) | (1 << STREAM_EXERCISE) | (1 << STREAM_GESTURES);
}

static void *camera_loop(void *unused)
{
    (void)unused;
    Scene *scene = malloc(sizeof(Scene));
    pthread_mutex_lock(&state_lock);
    while (!stopping) {
        struct timespec wake;
        clock_gettime(CLOCK_REALTIME, &wake);
        wake.tv_nsec += FRAME_INTERVAL_MS * 1000000L;
        if (wake.tv_nsec >= 1000000000L) {
            wake.tv_sec++;
            wake.tv_nsec -= 1000000000L;
        }
        pthread_cond_timedwait(&stop_signal, &state_lock, &wake);
        if (stopping)
            break;

        pthread_mutex_unlock(&state_lock);
        read_scene(scene);
        pthread_mutex_lock(&state_lock);
        if (stopping)
            break;
        uint32_t id;
        int made = make_frame(scene, &id);
        pthread_mutex_unlock(&state_lock);

        pthread_mutex_lock(&callback_lock);
        for (int stream = 0; stream < STREAM_COUNT; stream++) {
            if (!(made & (1 << stream)))
                continue;
            for (int c = 0; c < MAX_CLIENTS; c++) {
                if (clients[c].id && clients[c].callbacks[stream])
                    clients[c].callbacks[stream](stream, id, (uint32_t)frame_sizes[stream]);
            }
        }
        pthread_mutex_unlock(&callback_lock);
        pthread_mutex_lock(&state_lock);
    }
    pthread_mutex_unlock(&state_lock);
    free(scene);
    return NULL;
}

API int DALTETOR_SDK_SERVICE_Init(SImageInfo *imageInfo, const uint8_t *control)
{
    (void)control;
    pthread_mutex_lock(&state_lock);
    image_info = *imageInfo;
    image_size = (uint32_t)imageInfo->stride * imageInfo->height;
    free(last_image);
    last_image = NULL;
    int start_camera = !initialized;
    if (start_camera) {
        initialized = 1;
        stopping = 0;
        frame_id = 0;
        clock_gettime(CLOCK_MONOTONIC, &init_time);
        pthread_create(&camera_thread, NULL, camera_loop, NULL);
    }
    pthread_mutex_unlock(&state_lock);
    return ERROR_OK;
}

/* Runs body under the state lock when initialized; answers NOT_INITIALIZED otherwise. */
#define WHEN_INITIALIZED(body)                    \
    pthread_mutex_lock(&state_lock);              \
    int result = ERROR_NOT_INITIALIZED;           \
    if (initialized) {                            \
        result = ERROR_OK;                        \
        body                                      \
    }                                             \
    pthread_mutex_unlock(&state_lock);            \
    return result;

API int DALTETOR_SDK_SERVICE_Start(void) { WHEN_INITIALIZED(started = 1;) }

API int DALTETOR_SDK_SERVICE_Stop(void) { WHEN_INITIALIZED(started = 0;) }

API int DALTETOR_SDK_SERVICE_Reset(void) { WHEN_INITIALIZED(calibrating_frames = CALIBRATING_FRAMES;) }

API int DALTETOR_SDK_SERVICE_Close(void)
{
    pthread_mutex_lock(&state_lock);
    if (!initialized) {
        pthread_mutex_unlock(&state_lock);
        return ERROR_NOT_INITIALIZED;
    }
    stopping = 1;
    pthread_cond_broadcast(&stop_signal);
    pthread_mutex_unlock(&state_lock);
    pthread_join(camera_thread, NULL);

    pthread_mutex_lock(&callback_lock);
    memset(clients, 0, sizeof(clients));
    pthread_mutex_unlock(&callback_lock);

    pthread_mutex_lock(&state_lock);
    for (int stream = 0; stream < STREAM_COUNT; stream++)
        queue_clear(&queues[stream]);
    free(last_image);
    last_image = NULL;
    initialized = started = calibrating_frames = exercise_chosen = latest_warning_count = 0;
    exercise_id = 0;
    pthread_mutex_unlock(&state_lock);
    return ERROR_OK;
}

API int DALTETOR_SDK_SERVICE_InitGestureRecognition(const char *filePath)
{
    FILE *file = filePath ? fopen(filePath, "r") : NULL;
    if (!file)
        return ERROR_GESTURES_RECOG_MISSING_XML_FILE;
    fclose(file);
    return ERROR_OK;
}

API int DALTETOR_SDK_SERVICE_SetExercise(uint32_t exerciseId)
{
    if (exerciseId > LAST_EXERCISE_TYPE)
        return ERROR_EXERCISES_INVALID_ID;
    pthread_mutex_lock(&state_lock);
    exercise_id = exerciseId;
    exercise_chosen = 1;
    pthread_mutex_unlock(&state_lock);
    return ERROR_OK;
}

API int DALTETOR_SDK_SERVICE_HandleImage(uint32_t timeStampMiliSeconds, const uint8_t *capturedImage)
{
    (void)timeStampMiliSeconds;
    WHEN_INITIALIZED(
        if (!last_image) last_image = malloc(image_size ? image_size : 1);
        memcpy(last_image, capturedImage, image_size);)
}

static int is_initialized(void)
{
    pthread_mutex_lock(&state_lock);
    int ready = initialized;
    pthread_mutex_unlock(&state_lock);
    return ready;
}

API int DALTETOR_SDK_SERVICE_CLIENT_RegisterManaged(Callback rawImage, Callback skeleton, Callback exercise,
                                                     Callback gestures, int32_t *clientId)
{
    if (!is_initialized())
        return ERROR_NOT_INITIALIZED;

    pthread_mutex_lock(&callback_lock);
    int result = ERROR_UNEXPECTED_VALUE;
    for (int c = 0; c < MAX_CLIENTS; c++) {
        if (clients[c].id == 0) {
            clients[c].id = next_client_id++;
            clients[c].callbacks[STREAM_IMAGE] = rawImage;
            clients[c].callbacks[STREAM_SKELETON] = skeleton;
            clients[c].callbacks[STREAM_EXERCISE] = exercise;
            clients[c].callbacks[STREAM_GESTURES] = gestures;
            *clientId = clients[c].id;
            result = ERROR_OK;
            break;
        }
    }
    pthread_mutex_unlock(&callback_lock);
    return result;
}

API int DALTETOR_SDK_SERVICE_CLIENT_UnRegister(int32_t clientId)
{
    if (!is_initialized())
        return ERROR_NOT_INITIALIZED;

    pthread_mutex_lock(&callback_lock);
    for (int c = 0; c < MAX_CLIENTS; c++) {
        if (clients[c].id == clientId)
            memset(&clients[c], 0, sizeof(Client));
    }
    pthread_mutex_unlock(&callback_lock);
    return ERROR_OK;
}

/* Takes the oldest frame of a stream into frame (and its pixels into pixels, up to capacity). */
static int take_frame(int stream, void *frame, uint8_t *pixels, size_t capacity, uint32_t *remainingFrames)
{
    WHEN_INITIALIZED(
        Queue *q = &queues[stream];
        if (q->count == 0) {
            result = ERROR_UNEXPECTED_VALUE;
        } else {
            memcpy(frame, q->frames[q->head], frame_sizes[stream]);
            if (pixels && q->pixels[q->head])
                memcpy(pixels, q->pixels[q->head], capacity < image_size ? capacity : image_size);
            free(q->frames[q->head]);
            free(q->pixels[q->head]);
            q->head = (q->head + 1) % QUEUE_DEPTH;
            q->count--;
        }
        *remainingFrames = (uint32_t)q->count;)
}

API int DALTETOR_SDK_SERVICE_CLIENT_GetRawImageFrame(int32_t clientId, RawImageFrame *frame, uint8_t *imageData,
                                                     int32_t frameSize, uint32_t *remainingFrames)
{
    (void)clientId;
    size_t capacity = frameSize > (int32_t)sizeof(RawImageFrame) ? (size_t)frameSize - sizeof(RawImageFrame) : 0;
    return take_frame(STREAM_IMAGE, frame, imageData, capacity, remainingFrames);
}

API int DALTETOR_SDK_SERVICE_CLIENT_GetSkeletonFrame(int32_t clientId, SkeletonFrame *frame, uint32_t frameSize,
                                                     uint32_t *remainingFrames)
{
    (void)clientId;
    (void)frameSize;
    return take_frame(STREAM_SKELETON, frame, NULL, 0, remainingFrames);
}

API int DALTETOR_SDK_SERVICE_CLIENT_GetExerciseFrame(int32_t clientId, ExerciseFrame *frame, uint32_t frameSize,
                                                     uint32_t *remainingFrames)
{
    (void)clientId;
    (void)frameSize;
    return take_frame(STREAM_EXERCISE, frame, NULL, 0, remainingFrames);
}

API int DALTETOR_SDK_SERVICE_CLIENT_GetGesturesFrame(int32_t clientId, GesturesFrame *frame, uint32_t frameSize,
                                                     uint32_t *remainingFrames)
{
    (void)clientId;
    (void)frameSize;
    return take_frame(STREAM_GESTURES, frame, NULL, 0, remainingFrames);
}

API int DALTETOR_SDK_SERVICE_CLIENT_GetLatestWarnings(int64_t *warnings, int32_t *warningsCount)
{
    WHEN_INITIALIZED(
        int count = latest_warning_count < *warningsCount ? latest_warning_count : *warningsCount;
        memcpy(warnings, latest_warnings, count * sizeof(int64_t));
        *warningsCount = count;)
}
