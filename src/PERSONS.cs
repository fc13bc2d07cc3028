/*
 * Holds a fixed static catalogue of game characters and the lookups over it. Each record pairs an
 * id constant with a localized name, a visual key, a shared localized objective and a type. The
 * three children are TARGET and the rest are MONSTER. Lookups hand back the catalogue's own record
 * objects, and a miss yields null rather than throwing.
 */
using System;
using System.Collections;
using UnityEngine;

public class PERSONS {
    
    /// <summary>
    /// Ids are matched by string equality in getPerson and HasPerson, so each must be unique. With
    /// a duplicate, only the first record in items would ever be found.
    /// </summary>
    public const string ID_CHILD1 = "PERSON_ID_CHILD1";
    public const string ID_CHILD2 = "PERSON_ID_CHILD2";
    public const string ID_CHILD3 = "PERSON_ID_CHILD3";
    

    public const string ID_GHOST = "PERSON_ID_GHOST";
    public const string ID_SISTERS = "PERSON_ID_SISTERS";
    public const string ID_ELECTRO = "PERSON_ID_ELECTRO";
    public const string ID_WEREWOLF = "PERSON_ID_WEREWOLF";
    public const string ID_PORTRAIT = "PERSON_ID_PORTRAIT";
    public const string ID_ROSES = "PERSON_ID_ROSES";
    public const string ID_DUNGEON = "PERSON_ID_DUNGEON";

    /// <summary>
    /// Each objective label is a single shared instance that several records point to. For example,
    /// KILL is used by three monsters and FIND by two.
    /// </summary>
    private static StringLocalized TODO_RESCURE = new StringLocalized() {
        en = "RESCURE", ru = "СПАСТИ"
    };
    private static StringLocalized TODO_KILL = new StringLocalized() {
        en = "KILL", ru = "УБИТЬ"
    };
    private static StringLocalized TODO_DISPEL = new StringLocalized() {
        en = "DISPEL", ru = "РАЗВЕЯТЬ"
    };
    private static StringLocalized TODO_FIND = new StringLocalized() {
        en = "FIND", ru = "НАЙТИ"
    };
    private static StringLocalized TODO_RESTORE = new StringLocalized() {
        en = "RESTORE", ru = "СОБРАТЬ"
    };

    /// <summary>
    /// The array order defines the indexes used by getPerson(int) and the order returned by both
    /// getPersons overloads. The children sit at indexes 0 to 2.
    /// </summary>
    private static RecordPerson[] items = new RecordPerson[] {
        new RecordPerson() {
            id = ID_CHILD1,
            name = new StringLocalized() {en = "Jack", ru = "Джек"},
            visual = "person-child1",
            action = TODO_RESCURE,
            type = RecordPerson.Type.TARGET
        },
        new RecordPerson() {
            id = ID_CHILD2,
            name = new StringLocalized() {en = "Michel", ru = "Майкл"},
            visual = "person-child2",
            action = TODO_RESCURE,
            type = RecordPerson.Type.TARGET
        },
        new RecordPerson() {
            id = ID_CHILD3,
            name = new StringLocalized() {en = "Helen", ru = "Хелен"},
            visual = "person-child3",
            action = TODO_RESCURE,
            type = RecordPerson.Type.TARGET
        },

        new RecordPerson() {
            id = ID_GHOST,
            name = new StringLocalized() {en = "Ghost", ru = "Призрак"},
            visual = "person-ghost",
            action = TODO_FIND,
            type = RecordPerson.Type.MONSTER
        },
        new RecordPerson() {
            id = ID_SISTERS,
            name = new StringLocalized() {en = "Five Sisters", ru = "Пять сестёр"},
            visual = "person-sisters",
            action = TODO_DISPEL,
            type = RecordPerson.Type.MONSTER
        },
        new RecordPerson() {    
            id = ID_ELECTRO,
            name = new StringLocalized() {en = "Electric Ghost", ru = "Электродемон"},
            visual = "person-electro",
            action = TODO_KILL,
            type = RecordPerson.Type.MONSTER
        },
        new RecordPerson() {
            id = ID_WEREWOLF,
            name = new StringLocalized() {en = "Werewolf", ru = "Оборотень"},
            visual = "person-werewolf",
            action = TODO_KILL,
            type = RecordPerson.Type.MONSTER
        },
        new RecordPerson() {
            id = ID_PORTRAIT,
            name = new StringLocalized() {en = "Portrait", ru = "Портрет"},
            visual = "person-portrait",
            action = TODO_RESTORE,
            type = RecordPerson.Type.MONSTER
        },
        new RecordPerson() {
            id = ID_ROSES,
            name = new StringLocalized() {en = "Black Roses", ru = "Черные Розы"},
            visual = "person-roses",
            action = TODO_FIND,
            type = RecordPerson.Type.MONSTER
        },
        new RecordPerson() {
            id = ID_DUNGEON,
            name = new StringLocalized() {en = "Dungeon Guard", ru = "Страж Тьмы"},
            visual = "person-dungeon",
            action = TODO_KILL,
            type = RecordPerson.Type.MONSTER
        },
    };

    /// <summary>
    /// Scans linearly and returns the first record whose id equals the argument, or null when none
    /// match.
    /// </summary>
    public static RecordPerson getPerson(string id) {
        foreach (RecordPerson p in items) {
            if (p.id == id) return p;
        }
        return null;
    }

    /// <summary>
    /// An index at or past the end returns null; with the ten entries here, 10 gives null and 9
    /// gives the dungeon guard.
    /// </summary>
    public static RecordPerson getPerson(int n) {
        if (n >= items.Length) return null;
        return items[n];
    }

    /// <summary>
    /// Returns the backing array itself, so anything a caller writes into it changes the catalogue
    /// for every later lookup.
    /// </summary>
    public static RecordPerson[] getPersons() {
        return items;
    }
    
    /// <summary>
    /// Collects matches in declaration order, then copies them into a typed array. A type with no
    /// records gives null rather than an empty array, so callers must check. TARGET yields the
    /// three children.
    /// </summary>
    public static RecordPerson[] getPersons(RecordPerson.Type type) {
        ArrayList ps = new ArrayList();
        for (int i = 0; i < items.Length; i++) {
            if (items[i].type == type) ps.Add(items[i]);
        }
        if (ps.Count < 1) return null;

        RecordPerson[] persons = new RecordPerson[ps.Count];
        for (int i = 0; i < ps.Count; i++) {
            persons[i] = (RecordPerson) ps[i];
        }

        return persons;
    }

    /// <summary>
    /// A null id returns false at once. Otherwise it runs the same first-match scan as
    /// getPerson(string), only reporting presence.
    /// </summary>
    public static bool HasPerson(string person_id) {
        if (person_id == null) return false;
        foreach (RecordPerson p in items) {
            if (p.id == person_id) {
                return true;
            }
        }
        return false;
    }
}
