/*
 * be_ksp.c - KMGisLib stand-in: the formats nothing documents (KSP/.gsf layers, KMD map documents,
 * .kdi data index): their calls return failure, no format is invented (engine.md §2.5, §2.7, §6.5),
 * and the program's own failure path runs. Each warns once on stderr.
 */
#include "kwg_internal.h"

KWG_API int KWG_KSPLAYER_OPEN(const char *shape_name, int edit)
{
    KWG_GUARD;
    static int warned;
    kwg_warn_once(&warned, "KSP (.gsf) layers are not supported (no documented format)");
    return 0;
}

KWG_API int KWG_KSPLAYER_CREATE(const char *ksp_name, const char *fieldnames, const int *fieldtypes, const int *fieldlens, int fields, int geomType, int bReplace)
{
    KWG_GUARD;
    static int warned;
    kwg_warn_once(&warned, "KSP (.gsf) layers cannot be created (no documented format)");
    return 0;
}

/* the extension the program opens KSP layers by (Form1.OpenProjectAndSurveyStart.cs), without the dot */
KWG_API void KWG_GET_KSPEXT(char *shape_name)
{
    KWG_GUARD;
    kwg_outstr(shape_name, "gsf");
}

KWG_API int KWG_MAP_FROMKMD(int map_ptr, const char *kmd_file)
{
    KWG_GUARD;
    static int warned;
    kwg_warn_once(&warned, "KMD map documents cannot be loaded (no documented format)");
    return 0;
}

KWG_API int KWG_MAP_SAVEKMD(int map_ptr, const char *kmd_file)
{
    KWG_GUARD;
    static int warned;
    kwg_warn_once(&warned, "KMD map documents cannot be saved (no documented format)");
    return 0;
}

KWG_API int KWG_KDI_OPEN(const char *file_name, int drv_type, int none_create)
{
    KWG_GUARD;
    static int warned;
    kwg_warn_once(&warned, "the .kdi data index is not supported (no documented format); searches run without it");
    return 0;
}
