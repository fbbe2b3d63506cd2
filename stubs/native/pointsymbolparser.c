/*
 * Stand-in for the native symbol parser SeldeVik.PointSymbolParser.dll on Linux. It is built as
 * an ELF shared library under that very name, so that PointSymbolParserApi (SeldeVik.Components) loads it with
 * LoadLibraryEx from the parser folder (see kernel32.c), and it exports the two functions that
 * class binds: GetSymbolsFromFile and FreeSymbols, with the struct layouts it marshals.
 *
 * It reads a plain text symbol library of its own (the sample is symbols/sample.lsf):
 *
 *   symbol-library <lsf|psf> <version>        first line
 *   # comment
 *   truetype <name>                           a symbol of TrueType glyphs, drawn over each other
 *   font <family>                             its font family
 *   glyph <code> <x> <y> rgb <r> <g> <b> [<family>]
 *   glyph <code> <x> <y> cmyk <c> <m> <y> <k> [<family>]
 *                                             a glyph: character code 0-255 (Latin-1), offset,
 *                                             colour (RGB 0-255, CMYK 0-1) and its own family
 *   fsm <name>                                an FSM symbol
 *   bitmap <file>                             its bitmap, relative to the library's folder
 */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_SIZE 512

typedef struct { unsigned char r, g, b; } RGBColorType;
typedef struct { float c, m, y, k; } CMYKColorType;
typedef union { RGBColorType rgbcolor; CMYKColorType cmykcolor; } GenericColorType;
typedef struct { int colormodel; GenericColorType color; } ColorType;  /* 1 RGB, 2 CMYK */

typedef struct {
	char *trueTypeFilename;
	unsigned char character;
	unsigned char anchorPoint;
	float xOffset, yOffset;
	ColorType color;
} GlyphType;

typedef struct {
	char *trueTypeFilename;
	char *bitmapFilename;
	int typeOfSymbol;  /* 0 TrueType, 1 geometric, 2 FSM */
	int typeOfLibrary; /* 0 LSF, 1 PSF */
	char *fileName;
	char *symbolName;
	unsigned char maintainAspectRatio;
	char *fsmFileName;
	char *fsmSymbolName;
	float fsmWidth, fsmHeight;
	int numGlyphs;
	GlyphType *glyphs;
	float llx, lly, urx, ury;
} SymbolDefinitionType;

typedef struct {
	char *fileName;
	unsigned char versionNum;
	int libraryType;
	int numSymbols;
	SymbolDefinitionType **symbolDefinitions;
} SymbolFileType;

int FreeSymbols(SymbolFileType *library)
{
	int i, j;
	if (library == NULL)
		return 0;
	for (i = 0; i < library->numSymbols; i++)
	{
		SymbolDefinitionType *s = library->symbolDefinitions[i];
		for (j = 0; j < s->numGlyphs; j++)
			free(s->glyphs[j].trueTypeFilename);
		free(s->glyphs);
		free(s->trueTypeFilename);
		free(s->bitmapFilename);
		free(s->fileName);
		free(s->symbolName);
		free(s->fsmSymbolName);
		free(s);
	}
	free(library->symbolDefinitions);
	free(library->fileName);
	free(library);
	return 0;
}

/* The rest of a line after its keyword, without leading blanks and the line end. */
static char *Rest(char *text)
{
	size_t n;
	text += strspn(text, " \t");
	n = strcspn(text, "\r\n");
	text[n] = '\0';
	return text;
}

/* "folder of the library" + file, unless file is absolute. */
static char *BesideLibrary(const char *libraryFile, const char *file)
{
	const char *slash = strrchr(libraryFile, '/');
	size_t dir = (file[0] == '/' || slash == NULL) ? 0 : (size_t)(slash - libraryFile + 1);
	char *path = malloc(dir + strlen(file) + 1);
	memcpy(path, libraryFile, dir);
	strcpy(path + dir, file);
	return path;
}

static int Fail(SymbolFileType *library, FILE *f, char *error, const char *fileName, int line, const char *what)
{
	snprintf(error, ERROR_SIZE, "%s, line %d: %s", fileName, line, what);
	FreeSymbols(library);
	fclose(f);
	return -1;
}

int GetSymbolsFromFile(const char *fileName, SymbolFileType **result, char *error)
{
	char text[1024], keyword[32], type[8], model[8];
	SymbolFileType *library;
	SymbolDefinitionType *symbol = NULL;
	int line = 0, version, n;
	FILE *f = fopen(fileName, "r");
	*result = NULL;
	if (f == NULL)
	{
		snprintf(error, ERROR_SIZE, "Cannot open symbol file %s: %s", fileName, strerror(errno));
		return -1;
	}
	library = calloc(1, sizeof(SymbolFileType));
	library->fileName = strdup(fileName);
	if (fgets(text, sizeof text, f) == NULL || sscanf(text, "symbol-library %7s %d", type, &version) != 2
		|| (strcmp(type, "lsf") != 0 && strcmp(type, "psf") != 0))
		return Fail(library, f, error, fileName, 1, "not a symbol library (expected: symbol-library lsf|psf <version>)");
	library->libraryType = strcmp(type, "psf") == 0;
	library->versionNum = (unsigned char)version;
	line = 1;
	while (fgets(text, sizeof text, f) != NULL)
	{
		line++;
		if (sscanf(text, " %31s%n", keyword, &n) != 1 || keyword[0] == '#')
			continue;
		if (strcmp(keyword, "truetype") == 0 || strcmp(keyword, "fsm") == 0)
		{
			symbol = calloc(1, sizeof(SymbolDefinitionType));
			symbol->typeOfSymbol = keyword[0] == 't' ? 0 : 2;
			symbol->typeOfLibrary = library->libraryType;
			symbol->fileName = strdup(fileName);
			symbol->symbolName = strdup(Rest(text + n));
			if (symbol->typeOfSymbol == 2)
				symbol->fsmSymbolName = strdup(symbol->symbolName);
			library->symbolDefinitions = realloc(library->symbolDefinitions,
				(library->numSymbols + 1) * sizeof(SymbolDefinitionType *));
			library->symbolDefinitions[library->numSymbols++] = symbol;
		}
		else if (strcmp(keyword, "font") == 0 && symbol != NULL && symbol->typeOfSymbol == 0)
		{
			free(symbol->trueTypeFilename);
			symbol->trueTypeFilename = strdup(Rest(text + n));
		}
		else if (strcmp(keyword, "bitmap") == 0 && symbol != NULL && symbol->typeOfSymbol == 2)
		{
			free(symbol->bitmapFilename);
			symbol->bitmapFilename = BesideLibrary(fileName, Rest(text + n));
		}
		else if (strcmp(keyword, "glyph") == 0 && symbol != NULL && symbol->typeOfSymbol == 0)
		{
			GlyphType g;
			char *rest = text + n, *end;
			long code = strtol(rest, &end, 0);
			int used = 0, ok;
			memset(&g, 0, sizeof g);
			ok = end != rest && code >= 0 && code <= 255
				&& sscanf(end, " %f %f %7s%n", &g.xOffset, &g.yOffset, model, &used) == 3;
			rest = end + used;
			if (ok && strcmp(model, "rgb") == 0)
			{
				unsigned int r, gr, b;
				ok = sscanf(rest, " %u %u %u%n", &r, &gr, &b, &used) == 3 && r < 256 && gr < 256 && b < 256;
				g.color.colormodel = 1;
				g.color.color.rgbcolor.r = (unsigned char)r;
				g.color.color.rgbcolor.g = (unsigned char)gr;
				g.color.color.rgbcolor.b = (unsigned char)b;
			}
			else if (ok && strcmp(model, "cmyk") == 0)
			{
				CMYKColorType *c = &g.color.color.cmykcolor;
				ok = sscanf(rest, " %f %f %f %f%n", &c->c, &c->m, &c->y, &c->k, &used) == 4;
				g.color.colormodel = 2;
			}
			else
				ok = 0;
			if (!ok)
				return Fail(library, f, error, fileName, line, "expected: glyph <code 0-255> <x> <y> rgb <r> <g> <b> | cmyk <c> <m> <y> <k> [<family>]");
			g.character = (unsigned char)code;
			rest = Rest(rest + used);
			g.trueTypeFilename = rest[0] != '\0' ? strdup(rest) : NULL;
			symbol->glyphs = realloc(symbol->glyphs, (symbol->numGlyphs + 1) * sizeof(GlyphType));
			symbol->glyphs[symbol->numGlyphs++] = g;
		}
		else
		{
			char what[64];
			snprintf(what, sizeof what, "'%s' is not known here", keyword);
			return Fail(library, f, error, fileName, line, what);
		}
	}
	fclose(f);
	*result = library;
	return 0;
}
