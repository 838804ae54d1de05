/* Stand-in for winmm.dll, the Windows sound device API: it reports as playback devices the
   names listed, separated by semicolons, in the environment variable STUB_AUDIO_DEVICES. */
#include <stdlib.h>
#include <string.h>

typedef struct {
    unsigned short wMid, wPid;
    unsigned int vDriverVersion;
    char szPname[32];
    unsigned int dwFormats;
    unsigned short wChannels, wReserved1;
    unsigned int dwSupport;
} WAVEOUTCAPS;

static const char *device(unsigned int id, size_t *length)
{
    const char *names = getenv("STUB_AUDIO_DEVICES");
    if (names == NULL || *names == '\0')
        return NULL;
    for (;; names++) {
        const char *end = strchr(names, ';');
        *length = end ? (size_t)(end - names) : strlen(names);
        if (id-- == 0)
            return names;
        if (end == NULL)
            return NULL;
        names = end;
    }
}

unsigned int waveOutGetNumDevs(void)
{
    size_t length;
    unsigned int count = 0;
    while (device(count, &length) != NULL)
        count++;
    return count;
}

unsigned int waveOutGetDevCaps(size_t id, WAVEOUTCAPS *caps, unsigned int size)
{
    size_t length;
    const char *name = device((unsigned int)id, &length);
    if (name == NULL)
        return 2; /* MMSYSERR_BADDEVICEID */
    memset(caps, 0, sizeof(WAVEOUTCAPS));
    memcpy(caps->szPname, name, length < 31 ? length : 31);
    return 0;
}
