/* Stand-in for Windows' hid.dll, setupapi.dll, kernel32's CreateFile/CloseHandle and user32's
 * DestroyIcon, and for the USB servo board behind them. Every file in the folder named by
 * HID_DEVICES is one HID device: its path is the device path, its name holds "vid_XXXX&pid_YYYY"
 * (hex) as Windows' HID paths do.
 * HidD_SetFeature appends the report's bytes to the file as one line of decimals ("0 170 10");
 * a device whose file is gone (unplugged) takes no report.
 * The devices have no string descriptors. Built and loaded by stubs/run. */
#include <dirent.h>
#include <dlfcn.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define INVALID_HANDLE_VALUE ((void *)(intptr_t)-1)

typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;
typedef struct { uint32_t cbSize; GUID InterfaceClassGuid; uint32_t Flags; uintptr_t Reserved; } SP_DEVICE_INTERFACE_DATA;
typedef struct { uint32_t cbSize; char DevicePath[1]; } SP_DEVICE_INTERFACE_DETAIL_DATA;
typedef struct { int32_t Size; uint16_t VendorID, ProductID, VersionNumber; } HIDD_ATTRIBUTES;
typedef struct { int count; char **paths; } DEVICE_LIST;

static int is_file(const char *path) {
    struct stat st;
    return stat(path, &st) == 0 && S_ISREG(st.st_mode);
}

void HidD_GetHidGuid(GUID *guid) {
    GUID hid = { 0x4D1E55B2, 0xF16F, 0x11CF, { 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 } };
    *guid = hid;
}

void *SetupDiGetClassDevs(const GUID *guid, const char *enumerator, void *parent, uint32_t flags) {
    DEVICE_LIST *list = calloc(1, sizeof(DEVICE_LIST));
    const char *dir = getenv("HID_DEVICES");
    struct dirent **names;
    int n = dir ? scandir(dir, &names, NULL, alphasort) : -1;
    for (int i = 0; i < n; i++) {
        char *path = malloc(strlen(dir) + strlen(names[i]->d_name) + 2);
        sprintf(path, "%s/%s", dir, names[i]->d_name);
        if (is_file(path)) {
            list->paths = realloc(list->paths, (list->count + 1) * sizeof(char *));
            list->paths[list->count++] = path;
        } else {
            free(path);
        }
        free(names[i]);
    }
    if (n >= 0) free(names);
    return list;
}

int SetupDiEnumDeviceInterfaces(DEVICE_LIST *list, void *info, const GUID *guid, int index, SP_DEVICE_INTERFACE_DATA *data) {
    if (index < 0 || index >= list->count) return 0;
    data->InterfaceClassGuid = *guid;
    data->Reserved = (uintptr_t)index;
    return 1;
}

int SetupDiGetDeviceInterfaceDetail(DEVICE_LIST *list, SP_DEVICE_INTERFACE_DATA *data, SP_DEVICE_INTERFACE_DETAIL_DATA *detail, uint32_t size, uint32_t *required, void *info) {
    const char *path = list->paths[data->Reserved];
    uint32_t need = offsetof(SP_DEVICE_INTERFACE_DETAIL_DATA, DevicePath) + strlen(path) + 1;
    if (required) *required = need;
    if (!detail || size < need) return 0;
    strcpy(detail->DevicePath, path);
    return 1;
}

int SetupDiDestroyDeviceInfoList(DEVICE_LIST *list) {
    for (int i = 0; i < list->count; i++) free(list->paths[i]);
    free(list->paths);
    free(list);
    return 1;
}

/* A device handle is the device's path. */
void *CreateFile(const char *path, uint32_t access, uint32_t share, void *security, uint32_t disposition, uint32_t flags, void *template) {
    return path && is_file(path) ? strdup(path) : INVALID_HANDLE_VALUE;
}

int CloseHandle(void *handle) {
    if (!handle || handle == INVALID_HANDLE_VALUE) return 0;
    free(handle);
    return 1;
}

int HidD_GetAttributes(const char *handle, HIDD_ATTRIBUTES *attributes) {
    const char *vid = strstr(handle, "vid_"), *pid = strstr(handle, "pid_");
    if (!vid || !pid) return 0;
    attributes->VendorID = (uint16_t)strtoul(vid + 4, NULL, 16);
    attributes->ProductID = (uint16_t)strtoul(pid + 4, NULL, 16);
    attributes->VersionNumber = 0;
    return 1;
}

int HidD_SetFeature(const char *handle, const unsigned char *report, uint32_t length) {
    FILE *device = is_file(handle) ? fopen(handle, "a") : NULL;
    if (!device) return 0;
    for (uint32_t i = 0; i < length; i++) fprintf(device, i ? " %u" : "%u", report[i]);
    fputc('\n', device);
    return fclose(device) == 0;
}

int HidD_GetManufacturerString(void *handle, void *buffer, uint32_t length) { return 0; }
int HidD_GetProductString(void *handle, void *buffer, uint32_t length) { return 0; }
int HidD_GetSerialNumberString(void *handle, void *buffer, uint32_t length) { return 0; }

/* Under Mono an icon handle from Bitmap.GetHicon is an image of libgdiplus, which Mono has loaded. */
int DestroyIcon(void *icon) {
    int (*dispose)(void *) = (int (*)(void *))dlsym(dlopen("libgdiplus.so.0", RTLD_LAZY), "GdipDisposeImage");
    return dispose && dispose(icon) == 0;
}
