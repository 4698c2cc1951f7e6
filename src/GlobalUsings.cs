/*
 * Makes PGDefense.ElementPreset reachable by its short name in every file, as the scripts outside
 * the PGDefense namespace name it.
 */
global using ElementPreset = PGDefense.ElementPreset;
