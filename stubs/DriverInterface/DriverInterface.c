/* Stand-in for DriverInterface.dll, the native bridge to the Windows driver store. Its store is
 * the text file that DRIVER_STORE_FILE names, read on each call: a line per driver of a device,
 * tab-separated: device ID, description, provider, version, 1 for the installed one else 0. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define FIELD 1024
#define MAX_DRIVERS 256

typedef struct { /* DriverInfoInternal: device ID, description, provider, version */
    uint16_t field[4][FIELD];
} Record;

static char store[MAX_DRIVERS][4][FIELD];
static int installed[MAX_DRIVERS];
static Record all[MAX_DRIVERS];

/* The number of drivers read, or -1. */
static int Load(void) {
    const char *path = getenv("DRIVER_STORE_FILE");
    FILE *file = path ? fopen(path, "r") : NULL;
    char line[5 * FIELD];
    int count = 0;
    if (!file) {
        return -1;
    }
    while (count < MAX_DRIVERS && fgets(line, sizeof line, file)) {
        char (*fields)[FIELD] = store[count];
        if (sscanf(line, "%1023[^\t]\t%1023[^\t]\t%1023[^\t]\t%1023[^\t]\t%d", fields[0], fields[1],
                fields[2], fields[3], &installed[count]) < 5) {
            continue;
        }
        for (int index = 0; index < 4 * FIELD; index++) {
            ((uint16_t *)&all[count])[index] = ((unsigned char *)fields)[index];
        }
        count++;
    }
    fclose(file);
    return count;
}

/* The program's UTF-16 text as ASCII. */
static char *Narrow(const uint16_t *text, char *narrow, int size) {
    int index = 0;
    for (; text && text[index] && index < size - 1; index++) {
        narrow[index] = (char)text[index];
    }
    narrow[index] = '\0';
    return narrow;
}

/* #1: the record of the device's installed driver; NULL when it has none or is unknown. */
Record *GetDeviceDriverInfoInternal(const uint16_t *deviceID, int *isDriverInstalled) {
    char id[FIELD];
    int count = Load();
    Narrow(deviceID, id, FIELD);
    for (int driver = 0; driver < count; driver++) {
        if (installed[driver] && strcmp(store[driver][0], id) == 0) {
            *isDriverInstalled = 1;
            return &all[driver];
        }
    }
    *isDriverInstalled = 0;
    return NULL;
}

/* #2: the drivers of each device whose ID starts with one of the ';'-separated filters. */
int GetDeviceDriversInternal(const uint16_t *filters, Record **list, int *count) {
    static char text[MAX_DRIVERS * FIELD];
    int driverCount = Load();
    *list = all;
    *count = 0;
    for (int driver = 0; driver < driverCount; driver++) {
        for (char *filter = strtok(Narrow(filters, text, sizeof text), ";"); filter; filter = strtok(NULL, ";")) {
            if (strncmp(store[driver][0], filter, strlen(filter)) == 0) {
                all[(*count)++] = all[driver];
                break;
            }
        }
    }
    return driverCount >= 0;
}

/* #3: makes the driver the device's installed one; 0 when the device has no such driver. */
int SetDeviceDriver(const uint16_t *deviceID, const uint16_t *provider, const uint16_t *version) {
    char wanted[3][FIELD];
    int found = -1, count = Load();
    FILE *file;
    Narrow(deviceID, wanted[0], FIELD);
    Narrow(provider, wanted[1], FIELD);
    Narrow(version, wanted[2], FIELD);
    for (int driver = 0; driver < count; driver++) {
        if (!strcmp(store[driver][0], wanted[0]) && !strcmp(store[driver][2], wanted[1])
                && !strcmp(store[driver][3], wanted[2])) {
            found = driver;
        }
    }
    if (found < 0 || !(file = fopen(getenv("DRIVER_STORE_FILE"), "w"))) {
        return 0;
    }
    for (int driver = 0; driver < count; driver++) {
        if (strcmp(store[driver][0], wanted[0]) == 0) {
            installed[driver] = driver == found;
        }
        fprintf(file, "%s\t%s\t%s\t%s\t%d\n", store[driver][0], store[driver][1], store[driver][2],
            store[driver][3], installed[driver]);
    }
    return fclose(file) == 0;
}

/* The program binds these by export ordinal. */
__asm__(".globl \"#1\"\n.set \"#1\", GetDeviceDriverInfoInternal");
__asm__(".globl \"#2\"\n.set \"#2\", GetDeviceDriversInternal");
__asm__(".globl \"#3\"\n.set \"#3\", SetDeviceDriver");
