/*
 * Stand-in for the parts of Windows' kernel32 that the program calls through DllImport("kernel32"):
 * the serial port (CreateFile .. GetLastError) and ini files (GetPrivateProfileString,
 * WritePrivateProfileString). Built with gcc into libkernel32.so beside the assemblies; Mono loads
 * it for DllImport("kernel32"). A port name is opened as a path (a tty such as a pseudo-terminal).
 */
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

typedef struct
{
    int DCBlength;
    int BaudRate;
    uint32_t flags;
    uint16_t wReserved, XonLim, XoffLim;
    uint8_t ByteSize, Parity, StopBits, XonChar, XoffChar, ErrorChar, EofChar, EvtChar;
    uint16_t wReserved1;
} DCB;

typedef struct
{
    int ReadIntervalTimeout, ReadTotalTimeoutMultiplier, ReadTotalTimeoutConstant;
    int WriteTotalTimeoutMultiplier, WriteTotalTimeoutConstant;
} COMMTIMEOUTS;

#define MAX_HANDLES 1024
static COMMTIMEOUTS timeouts[MAX_HANDLES];
static int last_error;

static int fail(void)
{
    last_error = errno;
    return 0;
}

int CreateFile(const char *name, uint32_t access, int share, int security, int disposition, int flags, int templ)
{
    int fd = open(name, O_RDWR | O_NOCTTY);
    if (fd < 0 || fd >= MAX_HANDLES)
    {
        last_error = errno;
        if (fd >= 0)
            close(fd);
        return -1;
    }
    memset(&timeouts[fd], 0, sizeof(COMMTIMEOUTS));
    return fd;
}

static const struct { int baud; speed_t speed; } speeds[] = {
    {1200, B1200}, {2400, B2400}, {4800, B4800}, {9600, B9600}, {19200, B19200},
    {38400, B38400}, {57600, B57600}, {115200, B115200}};

int GetCommState(int h, DCB *dcb)
{
    struct termios t;
    if (tcgetattr(h, &t) != 0)
        return fail();
    speed_t s = cfgetospeed(&t);
    dcb->BaudRate = 9600;
    for (size_t i = 0; i < sizeof(speeds) / sizeof(speeds[0]); i++)
        if (speeds[i].speed == s)
            dcb->BaudRate = speeds[i].baud;
    dcb->ByteSize = 8;
    dcb->Parity = (t.c_cflag & PARENB) ? ((t.c_cflag & PARODD) ? 1 : 2) : 0;
    dcb->StopBits = (t.c_cflag & CSTOPB) ? 2 : 0;
    return 1;
}

int SetCommState(int h, DCB *dcb)
{
    struct termios t;
    speed_t s = 0;
    if (tcgetattr(h, &t) != 0)
        return fail();
    for (size_t i = 0; i < sizeof(speeds) / sizeof(speeds[0]); i++)
        if (speeds[i].baud == dcb->BaudRate)
            s = speeds[i].speed;
    if (s == 0)
    {
        last_error = EINVAL;
        return 0;
    }
    cfmakeraw(&t);
    cfsetispeed(&t, s);
    cfsetospeed(&t, s);
    t.c_cflag &= ~(CSIZE | PARENB | PARODD | CSTOPB);
    t.c_cflag |= CLOCAL | CREAD;
    t.c_cflag |= dcb->ByteSize == 5 ? CS5 : dcb->ByteSize == 6 ? CS6 : dcb->ByteSize == 7 ? CS7 : CS8;
    if (dcb->Parity == 1)
        t.c_cflag |= PARENB | PARODD;
    else if (dcb->Parity == 2)
        t.c_cflag |= PARENB;
    if (dcb->StopBits != 0)
        t.c_cflag |= CSTOPB;
    t.c_cc[VMIN] = 0;
    t.c_cc[VTIME] = 0;
    return tcsetattr(h, TCSANOW, &t) == 0 ? 1 : fail();
}

int GetCommTimeouts(int h, COMMTIMEOUTS *c)
{
    if (h < 0 || h >= MAX_HANDLES)
        return 0;
    *c = timeouts[h];
    return 1;
}

int SetCommTimeouts(int h, COMMTIMEOUTS *c)
{
    if (h < 0 || h >= MAX_HANDLES)
        return 0;
    timeouts[h] = *c;
    return 1;
}

/* Waits at most ReadTotalTimeoutConstant ms for data, then returns what has come. */
int ReadFile(int h, uint8_t *buf, int n, int *read_count, void *overlapped)
{
    struct pollfd p = {h, POLLIN, 0};
    int wait = (h >= 0 && h < MAX_HANDLES) ? timeouts[h].ReadTotalTimeoutConstant : 0;
    *read_count = 0;
    int r = poll(&p, 1, wait);
    if (r < 0)
        return fail();
    if (r == 0 || !(p.revents & POLLIN))
        return 1;
    ssize_t got = read(h, buf, n);
    if (got < 0)
        return errno == EAGAIN ? 1 : fail();
    *read_count = (int)got;
    return 1;
}

int WriteFile(int h, const uint8_t *buf, int n, int *written, void *overlapped)
{
    int done = 0;
    while (done < n)
    {
        ssize_t w = write(h, buf + done, n - done);
        if (w < 0)
        {
            *written = done;
            return fail();
        }
        done += (int)w;
    }
    *written = done;
    return 1;
}

int FlushFileBuffers(int h) { return tcdrain(h) == 0 ? 1 : fail(); }

int PurgeComm(int h, uint32_t flags)
{
    int rx = flags & 0xA, tx = flags & 0x5;
    int q = rx && tx ? TCIOFLUSH : rx ? TCIFLUSH : TCOFLUSH;
    return tcflush(h, q) == 0 ? 1 : fail();
}

int CloseHandle(int h) { return close(h) == 0 ? 1 : fail(); }

uint32_t GetLastError(void) { return (uint32_t)last_error; }

/* ---- ini files ---- */

static char *trim(char *s)
{
    while (*s == ' ' || *s == '\t')
        s++;
    char *e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n'))
        *--e = 0;
    return s;
}

/* Returns 1 when the line is "[section]" for this section. */
static int is_section(char *line, const char *section)
{
    char *s = trim(line);
    size_t len = strlen(s);
    if (len < 2 || s[0] != '[' || s[len - 1] != ']')
        return -1;
    return strlen(section) == len - 2 && strncasecmp(s + 1, section, len - 2) == 0;
}

/* Returns the value part when the line is "key=value" for this key, else NULL. */
static char *key_value(char *line, const char *key)
{
    char copy[1024];
    snprintf(copy, sizeof(copy), "%s", line);
    char *eq = strchr(copy, '=');
    if (!eq)
        return NULL;
    *eq = 0;
    if (strcasecmp(trim(copy), key) != 0)
        return NULL;
    return trim(strchr(line, '=') + 1);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    const char *value = def ? def : "";
    char line[1024], found[1024];
    FILE *f = fopen(path, "r");
    if (f)
    {
        int in = 0;
        while (fgets(line, sizeof(line), f))
        {
            int sec = is_section(line, section);
            if (sec >= 0)
                in = sec;
            else if (in)
            {
                char *v = key_value(line, key);
                if (v)
                {
                    snprintf(found, sizeof(found), "%s", v);
                    value = found;
                    break;
                }
            }
        }
        fclose(f);
    }
    if (size <= 0)
        return 0;
    snprintf(ret, size, "%s", value);
    return (int)strlen(ret);
}

int64_t WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char *text = NULL, line[1024];
    size_t len = 0;
    FILE *out = open_memstream(&text, &len);
    FILE *f = fopen(path, "r");
    int in = 0, seen = 0, done = 0;
    if (f)
    {
        while (fgets(line, sizeof(line), f))
        {
            char copy[1024];
            snprintf(copy, sizeof(copy), "%s", line);
            int sec = is_section(copy, section);
            if (sec >= 0)
            {
                if (in && !done)
                {
                    fprintf(out, "%s=%s\n", key, val);
                    done = 1;
                }
                in = sec;
                seen |= sec;
            }
            else if (in && !done && key_value(copy, key))
            {
                fprintf(out, "%s=%s\n", key, val);
                done = 1;
                continue;
            }
            fputs(line, out);
            if (line[strlen(line) - 1] != '\n')
                fputs("\n", out);
        }
        fclose(f);
    }
    if (!done)
    {
        if (!seen)
            fprintf(out, "[%s]\n", section);
        fprintf(out, "%s=%s\n", key, val);
    }
    fclose(out);
    f = fopen(path, "w");
    if (!f)
    {
        last_error = errno;
        free(text);
        return 0;
    }
    fwrite(text, 1, len, f);
    fclose(f);
    free(text);
    return 1;
}
