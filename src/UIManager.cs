/*
 * Assigns numbers to the collectable items and to the puzzle steps of every room, and lists the
 * interface languages. ItemID spells out every value. TaskID spells them out only up to
 * R10_GET_KEY and numbers the rest by position, so its later values depend on member order. Each
 * enum's zero member is what an unassigned field of that type holds, which gives a none or unknown
 * value with no initialisation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;



/// <summary>
/// Item ids run from 0 to 83 with no gaps, and every value is written out, so moving a member does
/// not renumber the others. A new item must take an unused number: C# accepts two names with the
/// same value and then treats them as equal.
/// </summary>
public enum ItemID
{
    /// <summary>
    /// This is zero, which default(ItemID) and any unset ItemID field read as, so it stands for
    /// holding no item.
    /// </summary>
    NONE=0,

    NEWSPAPER = 1,
    BUCKET = 2,
    BUCKET_WATER = 3,
    WIRE = 4,
    KEY = 5,
    LADDER = 6,
    HOOK = 7,
    BUCKET_WATER_HOOK = 8,

    MATCHES = 9,
    KEY2 = 10,
    HANDLE = 11,

    CANISTER = 12,
    VASE_1 = 13,
    VASE_2 = 14,
    TABLETS = 15,

    LEAF = 16,
    ROTOR_HANDLE = 17,

    VINIL = 18,

    SKALPEL = 19,
    CRYSTAL = 20,
    LAMP = 21,

    SCREWDRIVER = 22,
    EYE = 23,

    WHEEL = 24,
    BUKET_SAND = 25,

    LEAF_MAPLE=26,
    LEAF_BURNED=27,

    CUP_RED=28,
    CUP_YELLOW=29,
    CUP_WHITE=30,

    BOTTLE_RED=31,
    BOTTLE_WATER = 32,
    BOTTLE_GREEN = 33,

    DROPPER=34,
    KEY_REF = 35,
    STAKAN =36,
    STAKAN_WATER = 37,

    VIAL_GREEN = 38,
    PAPER_PIECE=39,
    TOOL=40,

    BATTERY1=41,
    BATTERY2 = 42,
    KEY_PIECE1=43,
    KEY_PIECE2 = 44,
    SOAP_STAMP = 45,
    SOAP_WATER = 46,

    KEY_FROZEN = 47,
    VIAL_FROST = 48,

    STICK=49,
    BRICK=50,
    BANDAGE=51,
    TNT=52,
    TNT_BANDED=53,
    CORD1=54,
    CORD2 = 55,
    CORDS = 56,
    VIAL_SPIRT = 57,
    BAG = 58,
    VIAL_PURE = 59,
    VIAL_MIXED = 60,
    VIAL_GHOST = 61,
    LAMP_GHOST = 62,
    WIRE_RED = 63,
    WIRE_BLUE = 64,
    SCHEME_PIECE1=65,
    SCHEME_PIECE2 = 66,
    TABLET_1 = 67,
    TABLET_2 = 68,
    TABLET_3 = 69,

    KEY3 = 70,
    HANDLE_DEVICE = 71,
    SWITCHER = 72,
    CHEM_SUIT = 73,
    CARD=74,
    SWITCHER_HANDLE=75,
    SKULL = 76,
    HAND = 77,
    LEG = 78,
    SOUL = 79,

    GADJET = 80,
    CANDLE = 81,
    ROD = 82,
    /// <summary>
    /// This is the highest item value, so the next free one is 84.
    /// </summary>
    PIC_PIECE=83,
}

/// <summary>
/// Puzzle-step ids are grouped by room prefix. Values are explicit only up to R10_GET_KEY; each
/// member after it is its predecessor plus one.
/// </summary>
public enum TaskID
{
    /// <summary>
    /// This is zero, the value of any TaskID field that was never set.
    /// </summary>
    NONE = 0,
    MAILBOX_OPEN = 1,
    MAILBOX_GET = 2,

    POWERBOX_GET = 3,
    POWERBOX_OPEN = 4,

    DOOR_PAPER = 5,
    DOOR_WIRE = 6,
    DOOR_OPEN = 7,

    LADDER_GET = 8,
    LANTERN = 9,

    BUDKA_GET = 10,
    LAKE_FEED=11,
    LAKE_GET = 12,

    SARAY_OPEN = 13,
    SARAY_GET = 14,

    BUCKET_POWERBOX=15,
    DOOR_GET_KEY=16,
    LANTERN_TOP = 17,

    DOOR_POWER_OFF=18,
    R2_TABLE_OPEN_DRAWER=19,
    R2_TABLE_GET_KEY=20,
    R2_TABLE_GET_MATCHES=21,
    R2_LAMP_MATCHES_FIRE=22,
    R2_SHELF_OPEN=23,
    R2_SHELF_GET_HANDLE=24,
    R2_CANISTER_GET=25,
    R2_CANISTER_TO_ENGINE=26,
    R2_HANDLE_TO_ENGINE=27,
    R2_SWITCHERS = 28,
    R2_CODE=29,

    R3_TABLE_GET_VASE=30,
    R3_PIC_SOLVE_PUZZLE=31,
    R3_PIC_GET_TABLETS=32,
    R3_VASE_TABLETS=33,
    R3_TREE_VASE=34,
    R3_TREE_GET_LEAF=35,
    R3_FACE_PUT_LEAF=36,
    R3_CODE=37,
    R3_CATALOGUE=38,

    R4_CINEMA = 39,
    R4_SCREEN_ROTOR=40,
    R4_SCREEN_HANDLE_GET=41,
    R4_TABLE_OPEN=42,
    R4_TABLE_VINIL_GET=43,
    R4_PATEFON_VINIL=44,
    R4_PATEFON_HANDLE=45,
    R4_PATEFON_START=46,
    R4_WATCHES=47,
    R4_DIARY=48,
    R4_LIFT_START=49,
    R4_LIFT_OPEN=50,
    R4_DIARY_EMPTY=51,

    R5_AIDS_OPEN = 52,
    R5_AIDS_SKALPEL=53,
    R5_CRYSTAL_GET=54,
    R5_LAMP_GET=55,
    R5_SKULL_CRYSTAL=56,
    R5_SKULL_LAMP=57,
    R5_KEYBOARD=58,
    R5_GO_DOWN=59,
    R5_DOOR_OPEN=60,

    R6_DRAWER = 61,
    R6_SCREWDRIVER = 62,
    R6_OPEN_GRILL = 63,
    R6_GET_EYE = 64,
    R6_DEVICE = 65,
    R6_PUT_EYE = 66,
    R6_POWER = 67,
    R6_PUZZLE = 68,
    R6_CODE = 69,
    R6_OPEN_DOOR = 70,

    R7_BUKET_GET = 71,
    R7_BUKET_SAND = 72,
    R7_BUKET_SAND_GET = 73,
    R7_POWER = 74,
    R7_OPEN_DOOR=75,
    R7_BUTTON_BUKET = 76,
    R7_OPEN_FIRE_SHIELD=77,
    R7_GET_WHEEL = 78,
    R7_PUT_WHEEL = 79,
    R7_ROT_WHEEL = 80,
    R7_COLOR_BUTTON=81,
    R7_GET_STAIRS=82,
    R7_PUT_STAIRS=83,
    R7_EXIT=84,

    R8_POWER=85,
    R8_COLOR_CODE=86,
    R8_PRINTER_PRINT=87,
    R8_CODE=88,
    R8_DOWN_ACTIVATE=89,
    R8_DOWN=90,
    R8_ROTATE=91,
    R8_RING_MOVE=92,
    R8_RING_ROTATE=93,
    R8_COLOR_UNHIDE=94,
    R8_ROTATE_UNHIDE=95,
    R8_RING_ASSEMBLE=96,
    R8_RING_MOVE_UNHIDE=97,
    R8_RING_ROTATE_UNHIDE=98,
    R8_GO=99,

    R9_LEAF_GET = 100,
    R9_LEAF_BURN = 101,
    R9_VITRINA2_BREAK=102,
    R9_BOTTLE_GET=103,
    R9_VITRINA1_BREAK=104,
    R9_BOTTLE_TO_CUP=105,
    R9_CUP_BOIL=106,
    R9_CUP_TO_BOOK=107,
    R9_PUZZLE=108,
    R9_CODE=109,
    R9_CUP_GET=110,
    R9_RUNES_UNHIDE=111,
    R9_EXIT=112,

    /// <summary>
    /// This is the last explicit value, and numbering is positional from here. Inserting, removing
    /// or reordering any later member changes the number of every member below it, so a step kept
    /// as an integer would then resolve to a different name.
    /// </summary>
    R10_GET_KEY=113,
    /// <summary>
    /// This is implicitly 114, one above R10_GET_KEY. The R10 block ends with R10_CODE at 133, and
    /// R11_OPEN_TOILET takes 134.
    /// </summary>
    R10_OPEN_REFREGERATOR,
    R10_GET_BOTTLE,
    R10_OPEN_SHELF,
    R10_GET_VIAL,
    R10_OPEN_DRAWER,
    R10_GET_DROPPER,
    R10_PUT_BOTTLE,
    R10_PUT_DROPPER,
    R10_GET_STAKAN,
    R10_FILL_STAKAN,
    R10_OUT_STAKAN,
    R10_GET_PAPER,
    R10_PUT_PAPER,
    R10_SET_SWITCHERS,
    R10_SET_OSCILL,
    R10_POWER,
    R10_SWITCHERS_LAMP,
    R10_GHOST_OUT,
    R10_CORPSE_ALIVE,
    R10_CODE,

    R11_OPEN_TOILET,
    R11_OPEN_PODSOBKA,
    R11_FOCUS_PODSOBKA,
    R11_GET_KEY1,
    R11_OPEN_TECH,
    R11_USE_WHEEL,
    R11_GET_TOOL,
    R11_OPEN_UNITAZ,
    R11_GET_KEY2,
    R11_EXIT,

    R12_VIEW_TABLE,
    R12_GET_TOOL,
    R12_OPEN_WATCHES,
    R12_GET_BATTERY_1,
    R12_OPEN_DEVICE,
    R12_GET_BATTERY_2,
    R12_OPEN_FONAR,
    R12_PLACE_BATTERY_1,
    R12_PLACE_BATTERY_2,
    R12_LIGHT_FONAR,
    R12_GET_FONAR,
    R12_OPEN_SHELF,
    R12_OPEN_PIPES,
    R12_PUZZLE_PIPES,
    R12_UNFREEZE,
    R12_GET_KEY_PIECE1,
    R12_GET_KEY_PIECE2,
    R12_PUT_KEY_PIECE1,
    R12_PUT_KEY_PIECE2,
    R12_GET_SOAP_STAMP,
    R12_GET_VIAL,
    R12_UNFREEZE_DOOR,
    R12_OPEN_FROST,
    R12_FREEZE_SOAP_STAMP,
    R12_GET_KEY_FROZEN,
    R12_ROTOR_VIEW1,
    R12_ROTOR_VIEW2,
    R12_ROTOR,
    R12_VIEW_DOOR,
    R12_OPEN_DOOR,

    R13_CODE,
    R13_COLOR_CODE,
    R13_GET_STICK,
    R13_PUT_STICK,
    R13_ICES_1,
    R13_ICES_2,
    R13_ICES_3,
    R13_ICES_4,
    R13_ICES_5,
    R13_START_PROPELLER_1,
    R13_START_PROPELLER_2,
    R13_STOP_PROPELLER_1,
    R13_STOP_PROPELLER_2,
    R13_OPEN_SWITCHERS,
    R13_SET_SWITCHERS,
    R13_UNFREEZE_DOOR,
    R13_OPEN_DOOR,

    R14_PUZZLE1,
    R14_PUZZLE2,
    R14_PUZZLE3,
    R14_PUZZLE4,
    R14_CODE,
    R14_CORR_LIGHT,
    R14_ROTOR_UP,
    R14_GET_BRICK,
    R14_GET_CORD1,
    R14_GET_CORD2,
    R14_GET_TNT,
    R14_OPEN_AIDS,
    R14_GET_BANDAGE,
    R14_PUT_TNT,
    R14_PUT_CORD,
    R14_PUT_BRICK,
    R14_GET_MATCHES,
    R14_GET_VIAL,
    R14_PUT_VIAL,
    R14_ROTOR_DOWN,
    R14_EXPLODE,
    R14_ROTOR_UP2,
    R14_EXIT,

    R15_LIGHT,
    R15_ROTOR1,
    R15_ROTOR2,
    R15_BRIDGES_ASSEMBLED,
    R15_FLOOR,
    R15_EXIT,

    R16_GET_MATCHES,
    R16_PUT_MATCHES,
    R16_GET_LAMP,
    R16_BREAK_WALL_1,
    R16_BREAK_WALL_2,
    R16_GET_VIAL,
    R16_GET_BAG,
    R16_HEAT_VIAL,
    R16_PUT_LAMP,
    R16_PROJECTOR_1,
    R16_PROJECTOR_2,
    R16_GHOST_OUT,
    R16_POWER_VENTIL,
    R16_STOP_VENTIL,
    R16_GET_KEY,
    R16_OPEN_DOOR,

    R18_OPEN_TABLE,
    R18_OPEN_SHELF,
    R18_GET_WIRE_RED,
    R18_GET_WIRE_BLUE,
    R18_GET_KEY,
    R18_OPEN_POWER_SHIELD,
    R18_PUT_WIRE_RED,
    R18_PUT_WIRE_BLUE,
    R18_POWER_ON,
    R18_PROPELLER_1_START,
    R18_PROPELLER_2_START,
    R18_FACE1_ON,
    R18_FACE2_ON,
    R18_FACE3_ON,
    R18_FACE4_ON,
    R18_FACE1_PUZZLE,
    R18_FACE2_PUZZLE,
    R18_FACE3_PUZZLE,
    R18_FACE4_PUZZLE,
    R18_CODE,
    R18_JAIL,
    R18_EXIT,
    R18_GET_SCHEME_PIECE1,
    R18_GET_SCHEME_PIECE2,
    R18_PUT_SCHEME_PIECE1,
    R18_PUT_SCHEME_PIECE2,
    R18_PROPELLER_2_TURNOFF,
    R18_PROPELLER_2_STOP,

    /// <summary>
    /// The R17 block follows R18, so numeric order is not room order here: R17_FACE1_PUZZLE is 264,
    /// one above R18_PROPELLER_2_STOP at 263.
    /// </summary>
    R17_FACE1_PUZZLE,
    R17_FACE2_PUZZLE,
    R17_FACE3_PUZZLE,
    R17_GET_TABLET1,
    R17_GET_TABLET2,
    R17_PUT_TABLET3,
    R17_TURN_EXIT,
    R17_EXIT,

    /// <summary>
    /// This R2 step is listed after the R17 block, so it gets 272, far from the other R2 steps,
    /// which lie between 19 and 29.
    /// </summary>
    R2_WATCHES,

    /// <summary>
    /// These steps for R8, R15 and the RA, RB and RC rooms continue the sequence from 273 whatever
    /// their room, ending with RC_EXIT at 289.
    /// </summary>
    R8_RING_MOVENEAR,
    R15_CHECK_BRIDGE2,
    R15_CHECK_BRIDGE3,
    RA_GET_KEY,
    RA_SEE_MESSAGE,
    RA_PUT_KEY,
    RA_CODE,
    RA_OPEN_BOX,

    RB_LOOK_CODE,
    RB_OPEN_POWER,
    RB_POWER_ON,
    RB_CODE,

    RC_OPEN_BARN1,
    RC_OPEN_BARN2,
    RC_WIRES,
    RC_POWER,
    RC_EXIT,



    /// <summary>
    /// R19 starts at 290 and runs to R19_ROT_WHEEL at 312, after which R20 begins at 313.
    /// </summary>
    R19_OPEN_TABLE,
	R19_GET_HANDLE,
	R19_PUT_HANDLE,
	R19_OPEN_SHELF,
	R19_GET_SWITCHER,
	R19_PUT_SWITCHER,
	R19_SET_SWITCHERS,
	R19_VOLTMETER_1,
	R19_VOLTMETER_2,
	R19_VOLTMETER_3,
	R19_VOLTMETER_4,
	R19_VOLTMETER_5,
	R19_VOLTMETER_6,
	R19_UNLOCK_SHELF,
	R19_CODE_1,
	R19_CODE_2,
	R19_OPEN_DOOR_4,
	R19_OPEN_DOOR_1,
	R19_OPEN_DOOR_3,
	R19_GET_KEY,
	R19_PUT_KEY,
	R19_GET_SUIT,
    R19_ROT_WHEEL,
    
    R20_CLOSE_DOOR,
    R20_GET_HANDLE,
    R20_PUT_HANDLE,
    R20_PROPELLER_OFF_1,
    R20_PROPELLER_OFF_2,
    R20_PROPELLER_STOP_1,
    R20_PROPELLER_STOP_2,
    R20_GET_CARD,
    R20_PUT_CARD,
    R20_COLUMN_1,
    R20_COLUMN_2,
    R20_SCREEN_ON,
    R20_LINES,
    R20_OPEN_DOOR,
    
    R21_VOLT_1,
    R21_VOLT_2,
    R21_VOLT_3,
    R21_VOLT_4,
    R21_VOLT_5,
    R21_VOLT_6,
    R21_CODE_1,
    R21_CODE_2,
    R21_PUZZLE_1,
    R21_PUZZLE_2,
    R21_COLOR_3,
    R21_COLOR_4,
    R21_UNLOCK,
    R21_DOOR_1,
    R21_DOOR_2,
    R21_DOOR_3,
    R21_DOOR_4,
    R21_EXIT,
    
    R22_SHELF3_OPEN,
    R22_GET_KEY,
    R22_SHELF2_OPEN,
    R22_GET_HAND,
    R22_SHELF1_OPEN,
    R22_DEVICE_OPEN,
    R22_GET_SKULL,
    R22_GET_LEG,
    R22_PUT_SKULL,
    R22_PUT_HAND,
    R22_PUT_LEG,
    R22_GET_SOUL,
    R22_PUT_SOUL,
    R22_CODE_RING,
    R22_CODE_LAB,
    R22_CODE_RING_ON,
    R22_CODE_STOLP,
    R22_EXIT,
    
    /// <summary>
    /// These two R21 steps, 363 and 364, come after the whole R22 block, not beside the other R21
    /// members, which end at 344.
    /// </summary>
    R21_DOOR_BLOCK,
    R21_EXIT_PREPARE,
    
    R23_OPEN_TABLE,
    R23_OPEN_TABLE_EMPTY_1,
    R23_OPEN_TABLE_EMPTY_2,
    R23_GET_WHEEL,
    R23_PUT_WHEEL,
    R23_ROTOR_LAMP,
    R23_GET_KEY,
    R23_PUT_KEY,
    R23_GET_GADJET,
    R23_PUT_GADJET,
    R23_CODE,
    R23_GRILL_OUT,
    R23_EXIT,
    
    R24_CODE_1,
    R24_CODE_2,
    R24_CODE_3,
    R24_CODE_4,
    R24_FIRE_BURN,
    R24_GET_CANDLE,
    R24_PUT_CANDLE,
    R24_GET_ROD,
    R24_ROTOR,
    R24_GET_KEY,
    R24_USE_KEY,
    R24_GET_PIC,
    R24_USE_PIC,
    R24_LIFT_DOWN,
    R24_EXIT,
    
    /// <summary>
    /// R24_PUZZLE (393) and R15_OPEN_DOOR (394) follow R24_EXIT at 392, apart from their rooms'
    /// other steps.
    /// </summary>
    R24_PUZZLE,
    R15_OPEN_DOOR,

    /// <summary>
    /// This is the highest step value, 395. A member added after it gets 396 and leaves every
    /// existing number unchanged.
    /// </summary>
    R22_FAN_STOP,
    
}

/// <summary>
/// Interface languages have the implicit values 0, 1 and 2. Unknown, at zero, is what an unset
/// Language field holds.
/// </summary>
public enum Language
{
    Unknown,
    Russian,
    English
}
