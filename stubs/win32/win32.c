/* Stand-in for the few Windows functions that TelmeVex imports from kernel32.dll, shell32.dll and
 * user32.dll (Windows itself is the host and is not rebuilt here). TelmeVex.dll.config maps those
 * DLLs to this library. Each function works from its input:
 *   GetDriveType                the kind of the file system mounted at the root (statfs);
 *   SHGetFileInfo               icon index, display name and type name of a file's kind;
 *   SHGetSpecialFolderLocation  an item-id list that records the special folder's number;
 *   SendMessage                 there is no Win32 list view under Mono: it returns 0. */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/vfs.h>

#define DRIVE_NO_ROOT_DIR 1
#define DRIVE_REMOVABLE 2
#define DRIVE_FIXED 3
#define DRIVE_REMOTE 4
#define DRIVE_CDROM 5
#define DRIVE_RAMDISK 6

unsigned int GetDriveType(const char *root)
{
    struct statfs fs;
    if (root == NULL || statfs(root, &fs) != 0)
        return DRIVE_NO_ROOT_DIR;
    switch ((unsigned long)fs.f_type) {
    case 0x9660:     /* ISO 9660 */
    case 0x15013346: /* UDF */
        return DRIVE_CDROM;
    case 0x6969:     /* NFS */
    case 0x517B:     /* SMB */
    case 0xFE534D42: /* SMB2 */
    case 0xFF534D42: /* CIFS */
        return DRIVE_REMOTE;
    case 0x01021994: /* tmpfs */
    case 0x858458F6: /* ramfs */
        return DRIVE_RAMDISK;
    case 0x4d44:     /* FAT (msdos, vfat) */
    case 0x2011BAB0: /* exFAT */
        return DRIVE_REMOVABLE;
    default:
        return DRIVE_FIXED;
    }
}

#define SHGFI_SMALLICON 0x1
#define SHGFI_PIDL 0x8
#define SHGFI_USEFILEATTRIBUTES 0x10
#define SHGFI_DISPLAYNAME 0x200
#define SHGFI_TYPENAME 0x400
#define SHGFI_SYSICONINDEX 0x4000
#define FILE_ATTRIBUTE_DIRECTORY 0x10

/* The layout that TelmeVex marshals under Mono: CharSet.Auto gives 1-byte characters. */
typedef struct {
    void *hIcon;
    int iIcon;
    int dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFO;

/* Item-id list of a special folder: one item holding its number, then the zero terminator. */
typedef struct {
    unsigned short cb;
    int csidl;
    unsigned short end;
} __attribute__((packed)) SPECIALFOLDERIDLIST;

/* The system image list: one index for each kind seen, in the order first seen. */
static char kinds[1024][64];
static int kindCount = 0;
static int largeImageList, smallImageList;

static int KindIndex(const char *kind)
{
    for (int i = 0; i < kindCount; i++)
        if (strcmp(kinds[i], kind) == 0)
            return i;
    if (kindCount == 1024)
        return 0;
    snprintf(kinds[kindCount], sizeof kinds[0], "%s", kind);
    return kindCount++;
}

static void Copy(char *to, size_t size, const char *from)
{
    snprintf(to, size, "%s", from);
}

void *SHGetFileInfo(const char *path, int fileAttributes, SHFILEINFO *info, int size, unsigned int flags)
{
    char kind[64], typeName[80], displayName[260];
    if (path == NULL || info == NULL || size < (int)sizeof(SHFILEINFO))
        return NULL;
    if (flags & SHGFI_PIDL) {
        const SPECIALFOLDERIDLIST *list = (const SPECIALFOLDERIDLIST *)path;
        if (list->cb != sizeof(SPECIALFOLDERIDLIST) - sizeof list->end)
            return NULL;
        snprintf(kind, sizeof kind, "special folder %d", list->csidl);
        snprintf(displayName, sizeof displayName, "Special Folder %d", list->csidl);
        Copy(typeName, sizeof typeName, "System Folder");
    } else {
        int isFolder;
        struct stat st;
        if (flags & SHGFI_USEFILEATTRIBUTES)
            isFolder = (fileAttributes & FILE_ATTRIBUTE_DIRECTORY) != 0;
        else if (stat(path, &st) == 0)
            isFolder = S_ISDIR(st.st_mode);
        else
            return NULL;
        const char *name = strrchr(path, '/');
        name = name ? name + 1 : path;
        Copy(displayName, sizeof displayName, name);
        const char *dot = strrchr(name, '.');
        if (isFolder) {
            Copy(kind, sizeof kind, "/");
            Copy(typeName, sizeof typeName, "File Folder");
        } else if (dot == NULL || dot[1] == '\0') {
            Copy(kind, sizeof kind, ".");
            Copy(typeName, sizeof typeName, "File");
        } else {
            int n = 0;
            for (const char *c = dot + 1; *c && n < 58; c++, n++) {
                kind[n] = (char)tolower((unsigned char)*c);
                typeName[n] = (char)toupper((unsigned char)*c);
            }
            kind[n] = '\0';
            Copy(typeName + n, sizeof typeName - n, " File");
        }
    }
    memset(info, 0, sizeof(SHFILEINFO));
    info->iIcon = KindIndex(kind);
    if (flags & SHGFI_DISPLAYNAME)
        Copy(info->szDisplayName, sizeof info->szDisplayName, displayName);
    if (flags & SHGFI_TYPENAME)
        Copy(info->szTypeName, sizeof info->szTypeName, typeName);
    if (flags & SHGFI_SYSICONINDEX)
        return (flags & SHGFI_SMALLICON) ? (void *)&smallImageList : (void *)&largeImageList;
    return (void *)1;
}

int SHGetSpecialFolderLocation(void *hwndOwner, int folder, void **idList)
{
    SPECIALFOLDERIDLIST *list = malloc(sizeof(SPECIALFOLDERIDLIST));
    if (list == NULL || idList == NULL)
        return -1;
    list->cb = sizeof(SPECIALFOLDERIDLIST) - sizeof list->end;
    list->csidl = folder;
    list->end = 0;
    *idList = list;
    return 0;
}

long SendMessage(void *hwnd, unsigned int message, int wParam, void *lParam)
{
    return 0;
}
