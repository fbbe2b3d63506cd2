/*
 * Stand-in for gdi32.dll's font enumeration on Linux (Mono): EnumFontFamiliesExA and
 * EnumFontFamiliesExW, answered from fontconfig. Mono's own map sends gdi32 to libgdiplus, which
 * has neither; SeldeVik.LabelingSetupGui.dll.config and SeldeVik.Components.dll.config send just
 * these two entry points here.
 *
 * As GDI does, a family is a font's legacy (Windows) family name: the last English family name
 * fontconfig gives (fontconfig lists typographic names first), and a style is the matching last
 * English style name, so "DejaVu Sans Condensed" is a family of its own with "Bold" among its
 * styles. An empty face name in the LOGFONT calls back once per family, in name order; a face
 * name calls back once per font of that family. The ENUMLOGFONTEX handed to the callback holds
 * the face name, weight, italic flag, character set, full name and style; FontType is
 * TRUETYPE_FONTTYPE for TrueType and OpenType fonts, RASTER_FONTTYPE for bitmap fonts and 0 for
 * others (Type 1). The device context and dwFlags are not used (every font is a screen font here),
 * every font counts as covering the requested character set, and the NEWTEXTMETRICEX pointer is
 * NULL: no caller reads it.
 */
#include <fontconfig/fontconfig.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define LF_FACESIZE 32
#define LF_FULLFACESIZE 64
#define ANSI_CHARSET 0
#define DEFAULT_CHARSET 1
#define RASTER_FONTTYPE 1
#define TRUETYPE_FONTTYPE 4

#define LOGFONT_HEAD \
	int32_t lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight; \
	uint8_t lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;

typedef struct { LOGFONT_HEAD char lfFaceName[LF_FACESIZE]; } LOGFONTA;
typedef struct { LOGFONT_HEAD uint16_t lfFaceName[LF_FACESIZE]; } LOGFONTW;
typedef struct {
	LOGFONTA elfLogFont;
	char elfFullName[LF_FULLFACESIZE], elfStyle[LF_FACESIZE], elfScript[LF_FACESIZE];
} ENUMLOGFONTEXA;
typedef struct {
	LOGFONTW elfLogFont;
	uint16_t elfFullName[LF_FULLFACESIZE], elfStyle[LF_FACESIZE], elfScript[LF_FACESIZE];
} ENUMLOGFONTEXW;

typedef int (*FONTENUMPROCA)(const ENUMLOGFONTEXA *, const void *, uint32_t, intptr_t);
typedef int (*FONTENUMPROCW)(const ENUMLOGFONTEXW *, const void *, uint32_t, intptr_t);

/* What one enumerated font reports, in UTF-8. */
typedef struct {
	const char *face, *style, *fullName;
	int weight, italic, fontType;
} FontInfo;

/* The last English value of a fontconfig string list (index 0 when none is marked English). */
static const char *LastEnglish(FcPattern *p, const char *object, const char *langObject)
{
	FcChar8 *s, *lang, *found = NULL, *first = NULL;
	int i;
	for (i = 0; FcPatternGetString(p, object, i, &s) == FcResultMatch; i++)
	{
		if (first == NULL)
			first = s;
		if (FcPatternGetString(p, langObject, i, &lang) != FcResultMatch || strncmp((char *)lang, "en", 2) == 0)
			found = s;
	}
	return (const char *)(found != NULL ? found : first != NULL ? first : (FcChar8 *)"");
}

static void Describe(FcPattern *p, FontInfo *info)
{
	FcChar8 *format;
	FcBool scalable;
	int weight = FC_WEIGHT_REGULAR, slant = FC_SLANT_ROMAN;
	info->face = LastEnglish(p, FC_FAMILY, FC_FAMILYLANG);
	info->style = LastEnglish(p, FC_STYLE, FC_STYLELANG);
	info->fullName = LastEnglish(p, FC_FULLNAME, FC_FULLNAMELANG);
	FcPatternGetInteger(p, FC_WEIGHT, 0, &weight);
	FcPatternGetInteger(p, FC_SLANT, 0, &slant);
	info->weight = FcWeightToOpenType(weight);
	info->italic = slant != FC_SLANT_ROMAN;
	if (FcPatternGetString(p, FC_FONTFORMAT, 0, &format) == FcResultMatch
		&& (strcmp((char *)format, "TrueType") == 0 || strcmp((char *)format, "CFF") == 0))
		info->fontType = TRUETYPE_FONTTYPE;
	else if (FcPatternGetBool(p, FC_SCALABLE, 0, &scalable) == FcResultMatch && !scalable)
		info->fontType = RASTER_FONTTYPE;
	else
		info->fontType = 0;
}

static int ByFace(const void *a, const void *b)
{
	return strcasecmp(((const FontInfo *)a)->face, ((const FontInfo *)b)->face);
}

typedef int (*Report)(const FontInfo *info, uint8_t charSet, void *proc, intptr_t lParam);

/* Calls report once per family (face == "") or once per font of the family face; returns the
 * last value report returned, stopping at 0 as GDI does. */
static int Enumerate(const char *face, uint8_t charSet, Report report, void *proc, intptr_t lParam)
{
	FcPattern *pattern = FcPatternCreate();
	FcObjectSet *objects = FcObjectSetBuild(FC_FAMILY, FC_FAMILYLANG, FC_STYLE, FC_STYLELANG, FC_FULLNAME,
		FC_FULLNAMELANG, FC_WEIGHT, FC_SLANT, FC_FONTFORMAT, FC_SCALABLE, (char *)0);
	FcFontSet *fonts;
	FontInfo *infos;
	int i, n = 0, result = 1;
	if (face[0] != '\0')
		FcPatternAddString(pattern, FC_FAMILY, (const FcChar8 *)face);
	fonts = FcFontList(NULL, pattern, objects);
	infos = calloc(fonts != NULL && fonts->nfont > 0 ? fonts->nfont : 1, sizeof(FontInfo));
	for (i = 0; fonts != NULL && i < fonts->nfont; i++)
	{
		Describe(fonts->fonts[i], &infos[n]);
		/* fontconfig matches any of a font's family names; GDI only the legacy one */
		if (face[0] == '\0' || strcasecmp(infos[n].face, face) == 0)
			n++;
	}
	qsort(infos, n, sizeof(FontInfo), ByFace);
	for (i = 0; i < n && result != 0; i++)
	{
		if (face[0] == '\0')
		{
			/* one call per family: the first of its fonts speaks for it, TrueType if any is */
			int j = i;
			while (j + 1 < n && strcasecmp(infos[j + 1].face, infos[i].face) == 0)
				if (infos[++j].fontType == TRUETYPE_FONTTYPE)
					infos[i].fontType = TRUETYPE_FONTTYPE;
			result = report(&infos[i], charSet, proc, lParam);
			i = j;
		}
		else
			result = report(&infos[i], charSet, proc, lParam);
	}
	free(infos);
	if (fonts != NULL)
		FcFontSetDestroy(fonts);
	FcObjectSetDestroy(objects);
	FcPatternDestroy(pattern);
	return result;
}

#define FILL_HEAD(lf, info, charSet) \
	((lf).lfWeight = (info)->weight, (lf).lfItalic = (uint8_t)(info)->italic, \
	(lf).lfCharSet = (charSet) == DEFAULT_CHARSET ? ANSI_CHARSET : (charSet))

/* Copies UTF-8 text into a fixed buffer of size bytes, cut at a character boundary. */
static void CopyA(char *to, const char *from, size_t size)
{
	size_t n = strnlen(from, size);
	if (n == size)
	{
		n = size - 1;
		while (n > 0 && ((unsigned char)from[n] & 0xC0) == 0x80)
			n--;
	}
	memcpy(to, from, n);
	to[n] = '\0';
}

/* Copies UTF-8 text into a fixed UTF-16 buffer of size units, terminator included. */
static void CopyW(uint16_t *to, const char *from, size_t size)
{
	const unsigned char *s = (const unsigned char *)from;
	size_t n = 0;
	while (*s != '\0')
	{
		uint32_t c = *s++;
		int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
		if (more > 0)
			c &= 0x3F >> more;
		for (; more > 0 && (*s & 0xC0) == 0x80; more--)
			c = (c << 6) | (*s++ & 0x3F);
		if (c >= 0x10000)
		{
			if (n + 2 >= size)
				break;
			c -= 0x10000;
			to[n++] = (uint16_t)(0xD800 | (c >> 10));
			to[n++] = (uint16_t)(0xDC00 | (c & 0x3FF));
		}
		else
		{
			if (n + 1 >= size)
				break;
			to[n++] = (uint16_t)c;
		}
	}
	to[n] = 0;
}

/* The inverse for a face name handed in, BMP characters only (a face name of 31 units). */
static void ToUtf8(char *to, size_t size, const uint16_t *from, size_t units)
{
	size_t n = 0, i;
	for (i = 0; i < units && from[i] != 0 && n + 4 < size; i++)
	{
		uint16_t c = from[i];
		if (c < 0x80)
			to[n++] = (char)c;
		else if (c < 0x800)
		{
			to[n++] = (char)(0xC0 | (c >> 6));
			to[n++] = (char)(0x80 | (c & 0x3F));
		}
		else
		{
			to[n++] = (char)(0xE0 | (c >> 12));
			to[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
			to[n++] = (char)(0x80 | (c & 0x3F));
		}
	}
	to[n] = '\0';
}

static int ReportA(const FontInfo *info, uint8_t charSet, void *proc, intptr_t lParam)
{
	ENUMLOGFONTEXA elf;
	memset(&elf, 0, sizeof elf);
	FILL_HEAD(elf.elfLogFont, info, charSet);
	CopyA(elf.elfLogFont.lfFaceName, info->face, LF_FACESIZE);
	CopyA(elf.elfFullName, info->fullName, LF_FULLFACESIZE);
	CopyA(elf.elfStyle, info->style, LF_FACESIZE);
	return ((FONTENUMPROCA)proc)(&elf, NULL, (uint32_t)info->fontType, lParam);
}

static int ReportW(const FontInfo *info, uint8_t charSet, void *proc, intptr_t lParam)
{
	ENUMLOGFONTEXW elf;
	memset(&elf, 0, sizeof elf);
	FILL_HEAD(elf.elfLogFont, info, charSet);
	CopyW(elf.elfLogFont.lfFaceName, info->face, LF_FACESIZE);
	CopyW(elf.elfFullName, info->fullName, LF_FULLFACESIZE);
	CopyW(elf.elfStyle, info->style, LF_FACESIZE);
	return ((FONTENUMPROCW)proc)(&elf, NULL, (uint32_t)info->fontType, lParam);
}

int EnumFontFamiliesExA(void *hdc, const LOGFONTA *logFont, FONTENUMPROCA proc, intptr_t lParam, uint32_t flags)
{
	char face[LF_FACESIZE];
	CopyA(face, logFont->lfFaceName, LF_FACESIZE);
	return Enumerate(face, logFont->lfCharSet, ReportA, (void *)proc, lParam);
}

int EnumFontFamiliesExW(void *hdc, const LOGFONTW *logFont, FONTENUMPROCW proc, intptr_t lParam, uint32_t flags)
{
	char face[LF_FACESIZE * 3];
	ToUtf8(face, sizeof face, logFont->lfFaceName, LF_FACESIZE);
	return Enumerate(face, logFont->lfCharSet, ReportW, (void *)proc, lParam);
}
