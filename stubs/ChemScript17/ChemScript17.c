/*
 * Stand-in for the native cheminformatics library that the bindings in 004_LanveTecChemScript17 call,
 * which can't be had here. It holds only the entry points those bindings call: the periodic table
 * (element count, look-up by atomic number and by symbol) and the normalisation options object
 * (create, delete, get/set of each flag, List, ToString), plus the callback through which a null
 * object or argument becomes the bindings' pending exception.
 * build.sh compiles it: gcc -shared -fPIC -o libChemScript17.so ChemScript17.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* ---- pending errors: the bindings register a callback that stores a managed exception ---- */

typedef void (*ArgumentNullCallback)(const char *message, const char *paramName);
static ArgumentNullCallback argumentNullCallback;

void SWIGRegisterArgumentNullCallback_ChemScript17(ArgumentNullCallback callback) {
  argumentNullCallback = callback;
}

static void raiseArgumentNull(const char *message, const char *paramName) {
  if (argumentNullCallback) argumentNullCallback(message, paramName);
}

/* ---- periodic table ---- */

/* An element's atomic number is its place in the table, counted from 1. The table keeps its
   elements; callers get pointers into it and never free them. */
typedef struct Element {
  const char *symbol;
} Element;

typedef struct PeriodicTable PeriodicTable;

static const Element elements[] = {
  {"H"}, {"He"}, {"Li"}, {"Be"}, {"B"}, {"C"}, {"N"}, {"O"}, {"F"}, {"Ne"}, {"Na"}, {"Mg"}, {"Al"}, {"Si"},
  {"P"}, {"S"}, {"Cl"}, {"Ar"}, {"K"}, {"Ca"}, {"Sc"}, {"Ti"}, {"V"}, {"Cr"}, {"Mn"}, {"Fe"}, {"Co"}, {"Ni"},
  {"Cu"}, {"Zn"}, {"Ga"}, {"Ge"}, {"As"}, {"Se"}, {"Br"}, {"Kr"}, {"Rb"}, {"Sr"}, {"Y"}, {"Zr"}, {"Nb"},
  {"Mo"}, {"Tc"}, {"Ru"}, {"Rh"}, {"Pd"}, {"Ag"}, {"Cd"}, {"In"}, {"Sn"}, {"Sb"}, {"Te"}, {"I"}, {"Xe"},
  {"Cs"}, {"Ba"}, {"La"}, {"Ce"}, {"Pr"}, {"Nd"}, {"Pm"}, {"Sm"}, {"Eu"}, {"Gd"}, {"Tb"}, {"Dy"}, {"Ho"},
  {"Er"}, {"Tm"}, {"Yb"}, {"Lu"}, {"Hf"}, {"Ta"}, {"W"}, {"Re"}, {"Os"}, {"Ir"}, {"Pt"}, {"Au"}, {"Hg"},
  {"Tl"}, {"Pb"}, {"Bi"}, {"Po"}, {"At"}, {"Rn"}, {"Fr"}, {"Ra"}, {"Ac"}, {"Th"}, {"Pa"}, {"U"}, {"Np"},
  {"Pu"}, {"Am"}, {"Cm"}, {"Bk"}, {"Cf"}, {"Es"}, {"Fm"}, {"Md"}, {"No"}, {"Lr"}, {"Rf"}, {"Db"}, {"Sg"},
  {"Bh"}, {"Hs"}, {"Mt"}, {"Ds"}, {"Rg"}, {"Cn"}, {"Nh"}, {"Fl"}, {"Mc"}, {"Lv"}, {"Ts"}, {"Og"}
};
#define ELEMENT_COUNT ((int)(sizeof elements / sizeof elements[0]))

void delete_PeriodicTable(PeriodicTable *self) {
  free(self);
}

int PeriodicTable_ElementCount(void) {
  return ELEMENT_COUNT;
}

const Element *PeriodicTable_GetElement__SWIG_0(int atomicNo) {
  if (atomicNo < 1 || atomicNo > ELEMENT_COUNT) return NULL;
  return &elements[atomicNo - 1];
}

const Element *PeriodicTable_GetElement__SWIG_1(const char *symbol) {
  if (!symbol) {
    raiseArgumentNull("null string", "symbol");
    return NULL;
  }
  for (int i = 0; i < ELEMENT_COUNT; i++)
    if (strcmp(elements[i].symbol, symbol) == 0) return &elements[i];
  return NULL;
}

/* ---- normalisation options: one flag per property of the bindings' NormOptions ---- */

#define NORM_FLAGS(X) \
  X(RemoveRTable) X(RemoveRxnCenters) X(RemoveTextAtoms) X(ProvideMissingCoords) X(RemoveValence) \
  X(RemoveIsotopy) X(AnonList) X(Delrep) X(RemoveNonGraphStereo) X(RemoveWedge) X(StripEitherDoubleBond) \
  X(StripEitherSingleBond) X(RemoveLabel) X(Thiazole) X(Dekekulize) X(Diazo_a) X(Diazo_b) X(NeutralDiazo_fg) \
  X(Isonitrile_fg) X(Azide) X(R3NO_b) X(MergeCharges) X(CreatedDelRep_1) X(CreatedDelRep_2) \
  X(CollapseZwitterion) X(XMinusToX_fg) X(FeaturelessHydrogens) X(Dative) X(DativeToDouble) \
  X(MoveChargeFromCarbon) X(CleaveIntoSalts) X(MergeMetalSalts) X(ExpandStoichiometry) \
  X(ConsolidateStoichiometry)

typedef struct NormOptions {
#define FIELD(name) unsigned int name;
  NORM_FLAGS(FIELD)
#undef FIELD
} NormOptions;

NormOptions *new_NormOptions(void) {
  return calloc(1, sizeof(NormOptions));
}

void delete_NormOptions(NormOptions *self) {
  free(self);
}

/* The bindings marshal bool as a 4-byte int, so flags travel as unsigned int. */
#define ACCESSORS(name) \
  unsigned int NormOptions_##name##_get(NormOptions *self) { \
    if (!self) { raiseArgumentNull("NormOptions is null", "self"); return 0; } \
    return self->name; \
  } \
  void NormOptions_##name##_set(NormOptions *self, unsigned int value) { \
    if (!self) { raiseArgumentNull("NormOptions is null", "self"); return; } \
    self->name = value != 0; \
  }
NORM_FLAGS(ACCESSORS)
#undef ACCESSORS

/* One "Name = true|false" line per option, in a malloc'd string: under Mono the marshaller frees a
   returned string with free(). */
char *NormOptions_ToString(NormOptions *self) {
  if (!self) {
    raiseArgumentNull("NormOptions is null", "self");
    return NULL;
  }
  size_t size = 1;
#define LENGTH(name) size += strlen(#name " = false\n");
  NORM_FLAGS(LENGTH)
#undef LENGTH
  char *text = malloc(size), *end = text;
#define LINE(name) end += sprintf(end, "%s = %s\n", #name, self->name ? "true" : "false");
  NORM_FLAGS(LINE)
#undef LINE
  return text;
}

void NormOptions_List(NormOptions *self) {
  char *text = NormOptions_ToString(self);
  if (!text) return;
  fputs(text, stdout);
  fflush(stdout);
  free(text);
}
