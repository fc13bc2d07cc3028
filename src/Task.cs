/*
 * Holds the game's two static content tables and answers lookups over them. One is an ordered list
 * of quest records, one per playable scene. The other is a flat list of puzzle steps whose
 * prerequisite lists link them into per-room dependency graphs. Quest order in the array is the
 * unlock order: IsAvailableQuest, GetNextQuest and GetLastOpenQuestIndex all work by array index
 * and ask ACCOUNT.GetStars which quests have a positive star count. Step lookups go through
 * GetTask, a linear scan by TaskID. The quest array is shared, mutable state: CutQuests blanks its
 * tail after saving a one-time snapshot and RestoreQuests copies the snapshot back, so every quest
 * lookup skips null slots.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serves two roles at once. Each instance is one puzzle step record whose public fields are filled
/// by the object initializers in the step table below. The static members form a read-only registry
/// over that table and over the quest list. The class declares no constructor logic, so any field
/// an entry does not set keeps the language default: null for the text and array fields, false for
/// the flags, and the zero value of the enum for the two item fields.
/// </summary>
public class Task
{
	/// <summary>
	/// Snapshot of the full quest array, taken the first time CutQuests runs and null until then.
	/// It is filled only once: later CutQuests calls see it is non-null and do not overwrite it, so
	/// RestoreQuests always brings back the list as it stood before the very first cut, not before
	/// the most recent one. Because it holds references to the same RecordQuest objects as quests,
	/// only the slots are restored; field changes made to a record through any lookup are not
	/// undone.
	/// </summary>
	private static RecordQuest[] questsStored = null;
	
	/// <summary>
	/// Ordered quest list with 28 entries, from quest-A to quest-end. Position, not the id text,
	/// defines progression. quest-16 sits at index 15, ahead of quest-9 at index 16, so unlocking
	/// quest-9 depends on quest-16 being done. In every entry time_gold &lt; time_silver &lt;
	/// time_cooper. helpDelay is 1 up to quest-12, 0 from quest-13 onward, and -1 only on
	/// quest-end. helpCost rises from 0 to 300 along the list, with some neighbours sharing a
	/// value. CutQuests writes nulls into the tail of this array, so each lookup checks entries for
	/// null before reading them.
	/// </summary>
	private static RecordQuest[] quests = {
		new RecordQuest () {
			// Index 0, so IsAvailableQuest reports this quest as open even when no quest has
			// stars. The first three entries give an ingame award of 3 each and a helpCost of 0.
			// They share the timing triple 60/90/5*60 and leave screen_name unset, which is null
			// by default. Only quest-3 and later entries set screen_name, always to the same text
			// as scene_name. Only quest-1 sets time_help. Ids are matched by the string ==
			// operator, which compares ordinally and case-sensitively, so "Quest-A" would not find
			// this entry.
			id = "quest-A", scene_name = "scene-A",
			time_gold = 60, time_silver = 90, time_cooper = 5*60,
			text_title = new StringLocalized(){ru="Необычная почта", en="Unusual Mail"},
			text_task = new StringLocalized(){
				ru="Сегодня к нам пришла странная почта: железный ящик, ключ, конверт и газета со статьей про загадочные исчезновения людей. Что бы это могло значить?",
				en="Some strange mail was delivered to us today: an iron box, a key, an envelope, and a newspaper article about some people's mysterious disappearances. What could that mean?"
			},
			text_result = new StringLocalized(){
				ru="Похоже, что исчезновения связаны с мистической деятельностью профессора Менгеле! А это значит, что мы должны заняться этим делом!",
				en="It seems that the disappearances have something to do with the mystical activities of Professor Mengele! Which means we have to take this case!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 3
				}
			},
			helpDelay = 1,
			helpCost  = 0
		},
		new RecordQuest () {
			id = "quest-B", scene_name = "scene-B",
			time_gold = 60, time_silver = 90, time_cooper = 5*60,
			text_title = new StringLocalized(){ru="Ворота", en="Gate"},
			text_task = new StringLocalized(){
				ru="Итак, мы у ворот дома профессора. Ворота закрыты, но в полученном дневнике сказано, что код от замка можно найти где-то поблизости.",
				en="So we are at the gate of the professor's house. The gate is closed, but the journal we found said that the code to the castle can be found somewhere nearby."
			},
			text_result = new StringLocalized(){
				ru="Ворота открыты! Будем надеяться, что путь к дому тоже будет простым и быстрым!",
				en="The gate is open! Let's hope that the path to the house will be as quick and painless!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 3
				}
			},
			helpDelay = 1,
			helpCost  = 0
		},
		new RecordQuest () {
			id = "quest-C", scene_name = "scene-C",
			time_gold = 60, time_silver = 90, time_cooper = 5*60,
			text_title = new StringLocalized(){ru="Мост Тесла", en="Tesla Bridge"},
			text_task = new StringLocalized(){
				ru="Дорога к дому ведет через мост. Но мы не сможем через него пройти, пока не отключим молнии!",
				en="The road to the house goes over a bridge. But we can't cross it until we disable the lightning!"
			},
			text_result = new StringLocalized(){
				ru="Проход свободен. Без молний мост выглядит совершенно безобидно...",
				en="The path is clear. The bridge looks completely harmless without the lightning..."
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 3
				}
			},
			helpDelay = 1,
			helpCost  = 0
		},
		new RecordQuest () {
			id = "quest-1", scene_name = "scene-1",
			time_gold = 60, time_silver = 90, time_cooper = 2*60, time_help = 65,
			text_title = new StringLocalized(){ru="Проникнуть в дом", en="Enter the House"},
			text_task = new StringLocalized(){
				ru="А вот и старый дом профессора. Нам необходимо проникнуть внутрь, но на окнах решетки и войти можно только в дверь. Как бы нам её открыть?",
				en="And here is the old home of the professor. We need to get inside, but the windows are barred and we can only get in through the door. How could we open it?"
			},
			text_result = new StringLocalized(){
				ru="Нам удалось проникнуть в дом! Вот теперь начинается самое интересное...", 
				en="We managed to get inside the house! Now the fun begins..."
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 1,
			helpCost  = 3
		},
		new RecordQuest () {
			id = "quest-2", scene_name = "scene-2",
			time_gold = 60, time_silver = 90, time_cooper = 3*60,
			text_title = new StringLocalized(){ru="Наладить освещение", en="Activate Lighting"},
			text_task = new StringLocalized(){
				ru="Какая темнота! Надо скорее найти лампу и наладить аварийное освещение. А затем мы должны как-то попасть в следующую комнату.",
				en=" It's so dark! We must find a lamp right away and activate the emergency lighting. Then to find a way to get into the next room."
			},
			text_result = new StringLocalized(){
				ru="Электроснабжение восстановлено и дверь открыта. Можно двигаться дальше!", 
				en="The power is now restored and the door is open. On we go!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 1,
			helpCost  = 5
		},
		new RecordQuest () {
			id = "quest-3", scene_name="scene-3", screen_name="scene-3",
			time_gold = 70, time_silver = 100, time_cooper = 3*60,
			text_title = new StringLocalized(){ru="Войти в кабинет", en="Enter the Office"},
			text_task = new StringLocalized(){
				ru="Это комната отдыха. Следующая дверь ведет, видимо, в кабинет профессора. Код от замка должен быть где-то тут. За работу!",
				en="This is the recreation room. The next door is probably to the professor's office. The code for the lock must be somewhere around here. Let's get to work!"
			},
			text_result = new StringLocalized(){
				ru="Дверь открыта, можно войти!",
				en="The door is open, you may enter!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 1,
			helpCost  = 10
		},
		new RecordQuest () {
			id = "quest-4", scene_name="scene-4", screen_name="scene-4",
			time_gold = 40, time_silver = 60, time_cooper = 2*60, 
			text_title = new StringLocalized(){ru="Кабинет", en="Office"},
			text_task = new StringLocalized(){
				ru="Тут жил и работал маньяк профессор. Но какая же тут темень! Мы должны наладить освещение и включить лифт, чтобы спуститься в подвал.", 
				en="This is where the maniac professor lived and worked. But it's so dark! We have to switch on the lighting and turn on the elevator to take us down to the basement."
			},
			text_result = new StringLocalized(){
				ru="Лифт заработал! Теперь отправляемся в подвал!",
				en="The elevator is working now! On to the basement!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 1,
			helpCost  = 20
		},
		new RecordQuest () {
			id = "quest-5", scene_name="scene-5", screen_name="scene-5",
			time_gold = 30,    time_silver = 60,   time_cooper =  2*60, 
			text_title = new StringLocalized(){ru="Лифт", en="Elevator"},
			text_task = new StringLocalized(){
				ru="Какой уютный лифт! Осталось только заставить его спустить нас вниз...",
				en="What a cozy elevator! All we need to descend is get it started..."
			},	
			text_result = new StringLocalized(){
				ru="Вот и подвал. Похоже, что у профессора тут обширная лаборатория...", 
				en="And here's the basement. The professor seems to have an extensive laboratory here..."
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 1,
			helpCost  = 30
		},
		new RecordQuest () {
			id = "quest-6", scene_name="scene-6", screen_name="scene-6",
			time_gold = 70, time_silver = 100, time_cooper = 3*60, 
			text_title = new StringLocalized(){ru="Бункер", en="Bunker"},
			text_task = new StringLocalized(){
				ru="Это вход в бункер, где профессор проводил свои опыты. Но проход закрыт бронированной дверью и охраняется опасным призраком...",
				en="This is the entrance to the bunker where the professor conducted his experiments. But the passage is closed off by an armored door and guarded by a dangerous ghost..."
			},
			text_result = new StringLocalized(){
				ru="Путь открыт! Нам надо спешить, пока не погиб пленник!",
				en="The path is clear! We must hurry, before the prisoner dies!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 1,
			helpCost  = 40
		},
		new RecordQuest () {
			id = "quest-7", scene_name="scene-7", screen_name="scene-7",
			time_gold = 70, time_silver = 100, time_cooper = 3*60, 
			text_title = new StringLocalized(){ru="Мост", en="Bridge"},
			text_task = new StringLocalized(){
				ru="За стальной дверью коридор без пола. Нам надо открыть дверь и наладить мост, чтобы пройти дальше!", 
				en="Behind the steel door is a corridor with no floor. We need to open the door and build a bridge to walk on!"
			},
			text_result = new StringLocalized(){
				ru="Путь открыт! Нам надо спешить, пока не погиб пленник!",
				en="The path is clear! We must hurry, before the prisoner dies!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 1,
			helpCost  = 50
		},
		new RecordQuest () {
			id = "quest-8", scene_name="scene-8", screen_name="scene-8",
			time_gold = 80, time_silver = 110, time_cooper = 4*60, 
			text_title = new StringLocalized(){ru="Платформа", en="Platform"},
			text_task = new StringLocalized(){
				ru="Надо как-то опустить платформу и нейтрализовать энергетические кольца, чтобы пройти дальше!", 
				en="We need to lower the platform somehow and neutralize the energy rings to get on!"
			},
			text_result = new StringLocalized(){
				ru="Какие обширные подземелья! Однако путь свободен, вперед!", 
				en="What vast dungeons! Anyway, the path is clear, proceed!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 1,
			helpCost  = 60
		},

		new RecordQuest () {
			id = "quest-10", scene_name="scene-10", screen_name="scene-10",
			time_gold = 65, time_silver = 100, time_cooper = 3*60, 
			text_title = new StringLocalized(){ru="Первая жертва", en="First Victim"},
			text_task = new StringLocalized(){
				ru="Это одно из помещений, где профессор проводил свои опыты. Подопытный находится в коме, но мы ещё можем вернуть призрак в его тело!", 
				en="This is one of the areas where the professor conducted his experiments. The subject is in a coma, but we can still bring back his ghost to his body!"
			},
			text_result = new StringLocalized(){
				ru="Прекрасно! Первая жертва профессора в безопасности. Двигаемся дальше!",
				en="Wonderful! The first the professor's victim is safe. Let's keep going!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 1,
			helpCost  = 70
		},
		new RecordQuest () {
			id = "quest-11", scene_name="scene-11", screen_name="scene-11",
			time_gold = 30, time_silver = 50, time_cooper = 2*60, 
			text_title = new StringLocalized(){ru="Коридор", en="Corridor"},
			text_task = new StringLocalized(){
				ru="Этот коридор, видимо, ведет в следующую лабораторию. Но дверь закрыта на замок, а ключ, скорее всего, спрятан где-то здесь.", 
				en="This corridor, apparently, leads to the next lab. But the door is locked and the key is most likely hidden somewhere around here."
			},
			text_result = new StringLocalized(){
				ru="Превосходно! Путь открыт!",
				en="Excellent! The path is clear!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 1,
			helpCost  = 80
		},
		new RecordQuest () {
			id = "quest-12", scene_name="scene-12", screen_name="scene-12",
			time_gold = 110, time_silver = 130, time_cooper = 4*60, 
			text_title = new StringLocalized(){ru="Холодная камера", en="Cold Room"},
			text_task = new StringLocalized(){
				ru="Тут профессор экспериментировал с заморозкой призраков. Нам надо включить отопление, чтобы освободить еще одну жертву экспериментов.",
				en="Here the professor experimented with freezing ghosts. We need to turn on the heat to release the next victim of his experiments."
			},
			text_result = new StringLocalized(){
				ru="Замечательно! Призрак свободен, а тут стало значительно теплее!", 
				en="Remarkable! The ghost is free and it's much warmer in here now!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 1,
			helpCost  = 90
		},
		new RecordQuest () {
			id = "quest-13", scene_name="scene-13", screen_name="scene-13",
			time_gold = 80, time_silver = 110, time_cooper = 4*60, 
			text_title = new StringLocalized(){ru="Морозильник", en="Freezer"},
			text_task = new StringLocalized(){
				ru="Здесь совсем холодно! А дверь, ведущая дальше, примерзла намертво. Необходимо обогреть помещение, чтобы дверь оттаяла!", 
				en="It's really cold in here! And the door we need to pass through is frozen shut. We have to heat up the room to thaw the door!"
			},
			text_result = new StringLocalized(){
				ru="Наконец удалось открыть дверь! Двигаем дальше!", 
				en="We finally managed to open the door! Let's keep going!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 0,
			helpCost  = 100
		},
		new RecordQuest () {
			id = "quest-16", scene_name="scene-16", screen_name="scene-16",
			time_gold = 70, time_silver = 100, time_cooper = 3*60, 
			text_title = new StringLocalized(){ru="Морок", en="Wraith"},
			text_task = new StringLocalized(){
				ru="Часть комнаты залита черным мраком, из которого на нас смотрит призрак смерти. Необходимо развеять морок и двигаться дальше!", 
				en="Part of the room is filled with a black gloom, from which the specter of death glares at us. We need to dispel the wraith and move on!"
			},
			text_result = new StringLocalized(){
				ru="Превосходно! Путь свободен!",
				en="Excellent! The path is clear!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 0,
			helpCost  = 110
		},
		new RecordQuest () {
			id = "quest-9", scene_name="scene-9", screen_name="scene-9",
			time_gold = 100,  time_silver = 130,  time_cooper = 4*60, 
			text_title = new StringLocalized(){ru="Зал Пентакля", en="Pentacle Hall"},
			text_task = new StringLocalized(){
				ru="Не может быть, чтобы это была последняя комната! Нам надо найти проход в лабораторию профессора!", 
				en="It cannot be that this is the last room! We have to find a passage to the professor's lab!"
			},
			text_result = new StringLocalized(){
				ru="Да, серьезно накрутил профессор. Или он просто мистический маньяк?",
				en="Yes, the professor was seriously wound up. Or is he just a mystical maniac?"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 0,
			helpCost  = 120
		},
		new RecordQuest () {
			id = "quest-15", scene_name="scene-15", screen_name="scene-15",
			time_gold = 30, time_silver = 50, time_cooper = 2*60, 
			text_title = new StringLocalized(){ru="Закрученный мост", en="Spiral Bridge"},
			text_task = new StringLocalized(){
				ru="Коридор состоит из перекрученных мостов. Нам нужно поставить их на место, чтобы пройти дальше.", 
				en="The corridor consists of tangled bridges. We have to put them in place to get by."
			},
			text_result = new StringLocalized(){
				ru="Конструкция была хитрая, но мы разобрались с ней! Хотя ещё немного, и пришлось бы искать таблетки от морской болезни...", 
				en="The structure was tricky, but we figured it out! If we had to go a little further though, we would have had to find some motion sickness pills..."
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 0,
			helpCost  = 130
		},
		new RecordQuest () {
			id = "quest-14", scene_name="scene-14", screen_name="scene-14",
			time_gold = 95,   time_silver = 115,   time_cooper = 4*60, 
			text_title = new StringLocalized(){ru="Сломанная дверь", en="Broken Door"},
			text_task = new StringLocalized(){
				ru="Дверь, ведущую дальше, заклинило. Кто-то пытался её взрвать, но погиб сам. Похоже, что это и был профессор. Нелепая смерть...",
				en="The door that leads ahead is jammed. Someone tried to blow it open, but killed themselves instead. It seems that it was the professor. A senseless death..."
			},
			text_result = new StringLocalized(){
				ru="Отлично! Решение получилось грубое, но эффективное! И мы живы!", 
				en="Excellent! The solution was grueling, but effective! And we are alive!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 0,
			helpCost  = 140
		},
		new RecordQuest () {
			id = "quest-17", scene_name="scene-17", screen_name="scene-17",
			time_gold = 55,   time_silver = 65,   time_cooper = 2*60, 
			text_title = new StringLocalized(){ru="Перекрытый тоннель", en="Blocked Tunnel"},
			text_task = new StringLocalized(){
				ru="Коридор перекрыт древними решетками. Боюсь нам придется поломать голову, чтобы открыть проход...",
				en="The corridor is blocked by ancient bars. I'm afraid we'll have to bang our heads against the wall to clear the passage..."
			},
			text_result = new StringLocalized(){
				ru="Отлично! Все оказалось не так страшно! Путь свободен!", 
				en="Excellent! That wasn't so bad after all! The path is clear!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 0,
			helpCost  = 150
		},
		new RecordQuest () {
			id = "quest-18", scene_name="scene-18", screen_name="scene-18",
			time_gold = 110, time_silver = 120, time_cooper = 4*60, 
			text_title = new StringLocalized(){ru="Камера пленника", en="Prisoner's Room"},
			text_task = new StringLocalized(){
				ru="Это лаборатория, где пленников готовят стать призраками. Но нам повезло - мальчик еще жив! Надо скорее освободить его и уходить отсюда!", 
				en="This is the laboratory where prisoners are prepared to become ghosts. But we are in luck, the boy is still alive! We have to free him quickly and get out of here!"
			},
			text_result = new StringLocalized(){
				ru="Мы спасли мальчика! Он очень напуган, но жив! Теперь надо пробраться дальше, чтобы нейтрализовать лабораторию", 
				en="We saved the boy! He is absolutely petrified, but yet alive! Now to move on and to neutralize the lab."
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 10
				}
			},
			helpDelay = 0,
			helpCost  = 150
		},
		new RecordQuest () {
			id = "quest-19", scene_name="scene-19", screen_name="scene-19",
			time_gold  = 60,   time_silver = 95,   time_cooper = 4*60, 
			text_title = new StringLocalized(){ru="Спецодежда", en="Protective Clothing"},
			text_task = new StringLocalized(){
				ru="Впереди шлюз, ведущий в газовую камеру. Поэтому прежде, чем идти дальше, надо найти костюм химзащиты.", 
				en="Up ahead is the airlock leading to the gas chamber. So before we go any further, we need to find a protective chemical suit."
			},
			text_result = new StringLocalized(){
				ru="Костюм очень тесный и душный, но он защитит от газа! Вперед!", 
				en="The suit is really cramped and stuffy, but it'll protect you against the gas! Onward!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 15
				}
			},
			helpDelay = 0,
			helpCost  = 200
		},
		new RecordQuest () {
			id = "quest-20", scene_name="scene-20", screen_name="scene-20",
			time_gold = 115,  time_silver = 130,  time_cooper = 4*60, 
			text_title = new StringLocalized(){ru="Шлюз", en="Airlock"},
			text_task = new StringLocalized(){
				ru="Следующая комната заполнена психотропными газами. Чтобы попасть туда, надо закрыть входную дверь и разблокировать выход.", 
				en="The next room is filled with psychotropic gases. To get there, you must close the entrance door and unlock the exit."
			},
			text_result = new StringLocalized(){
				ru="Проход открыт! Но дальше так много газа, что почти ничего не видно...", 
				en="The path is clear! But up ahead there is so much gas that you can hardly see anything..."
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 15
				}
			},
			helpDelay = 0,
			helpCost  = 200
		},
		new RecordQuest () {
			id = "quest-21", scene_name="scene-21", screen_name="scene-21",
			time_gold = 130,  time_silver = 150,  time_cooper = 5*60, 
			text_title = new StringLocalized(){ru="Экстресенсы", en="Psychics"},
			text_task = new StringLocalized(){
				ru="В капсулах упакованы полумертвые экстрасенсы. Их психической энергией питается вся лаборатория. Нам надо освободить их!", 
				en="Half-dead psychics are packed in the capsules. Their psychic energy engulfs the entire laboratory. We have to free them!"
			},
			text_result = new StringLocalized(){
				ru="Лаборатория обесточена, но выход заблокирован! Остается надежда на секретную дверь. Только вот куда она выведет?",
				en="The laboratory is powered down! It's time to get out now!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 20
				}
			},
			helpDelay = 0,
			helpCost  = 250
		},
		new RecordQuest () {
			id = "quest-22", scene_name="scene-22", screen_name="scene-22",
			time_gold = 160, time_silver = 180, time_cooper = 5*60, 
			text_title = new StringLocalized(){ru="Тайная комната", en="Secret Room"},
			text_task = new StringLocalized(){
				ru="Это техническое помещение и здесь только один вход. Неужели придется сгинуть в этих подземельях или всё-таки удастся выбраться?", 
				en="This is a technical room and there is only one entrance. Must we really perish in these dungeons or will we find a way out?"
			},
			text_result = new StringLocalized(){
				ru="Вентиляционная шахта? Ну хоть какой-то шанс выбраться...",
				en="A ventilation shaft? Well, at least we've got some chance of getting out..."
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 20
				}
			},
			helpDelay = 0,
			helpCost  = 250
		},
		new RecordQuest () {
			id = "quest-23", scene_name="scene-23", screen_name="scene-23",
			time_gold = 110, time_silver = 140, time_cooper = 4*60, 
			text_title = new StringLocalized(){ru="Вентиляция", en="Ventilation"},
			text_task = new StringLocalized(){
				ru="Здесь достаточно тесно, но вполне можно передвигаться. Наверняка она выводит куда-то на поверхность. Надо найти выход!", 
				en="It is pretty cramped in here, but it is possible to move around. Surely it leads to somewhere on the surface. We have to find a way out!"
			},
			text_result = new StringLocalized(){
				ru="Путь свободен! Воздух становится свежее, а выход ближе!", 
				en="The path is clear! The air is becoming ever fresher, and the exit is grows closer!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 20
				}
			},
			helpDelay = 0,
			helpCost  = 250
		},
		new RecordQuest () {
			id = "quest-24", scene_name="scene-24", screen_name="scene-24",
			time_gold = 100,  time_silver = 220,  time_cooper = 10*60, 
			text_title = new StringLocalized(){ru="Храм Сатаны", en="Satan's Temple"},
			text_task = new StringLocalized(){
				ru="Надо же, куда мы попали!\nИ очень вовремя: призрак погибшего профессора начал обряд воскрешения! Мы должны остановить его!", 
				en="Wow, where are we!\nAnd just in time: the ghost of the dead professor has begun the resurrection ritual! We must stop him!"
			},
			text_result = new StringLocalized(){
				ru="Профессор побежден, пленники свободны и нас везёт на верх секретный лифт!",
				en="The professor is defeated, the captives are free, and now the secret elevator will take us to the top!"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 0
				}
			},
			helpDelay = 0,
			helpCost  = 300
		},
		new RecordQuest () {
			id = "quest-end", scene_name="scene-end", screen_name="scene-end",
			time_gold = 300,  time_silver = 600,  time_cooper = 15*60, 
			text_title = new StringLocalized(){ru="КОНЕЦ", en="THE END"},
			text_task = new StringLocalized(){
				ru="Лифт вывез нас к секретному люку недалеко от дома. Осталось только вывести спасенных людей, но с этим справится и полиция.\nНа этом наша миссия закончена!",
				en="The elevator has brought us to a secret hatch close to home. All that's left to do is get the people we rescued out of there, but the police can handle that.\nOur mission is complete!"
			},
			text_result = new StringLocalized(){
				ru="КОНЕЦ",
				en="THE END"
			},
			award = new RecordAward() {
				money = new Money() { 
					ingame = 0
				}
			},
			helpDelay = -1,
			helpCost  = 0
		}
	};
	
	/// <summary>
	/// Step table for every room, grouped by the //--- headers. Entries reference each other only
	/// through TaskID values in required_tasks, never by position, so a prerequisite may be listed
	/// after the step that needs it: R2_TABLE_OPEN_DRAWER names R2_LAMP_MATCHES_FIRE, which appears
	/// later. Several item ids recur in different rooms, for example ItemID.KEY2 in the R2, R11,
	/// R18, R19, R22 and R23 groups and ItemID.MATCHES in R2, R14 and R16, while step ids stay
	/// distinct. An entry with both required_item and item_id, such as R9_LEAF_BURN, consumes one
	/// item and produces another.
	/// </summary>
	private static Task[] tasks = {
		//--- Mailbox ---
		new Task () {
			// First entry of the mailbox group. Like every entry that does not name prerequisites,
			// it leaves required_tasks null rather than an empty array, so code walking the
			// dependency list has to treat null as having no prerequisites. This entry also sets
			// neither text_task nor text_result, so those stay null. MAILBOX_GET just below lists
			// this id as its only prerequisite, which is the simplest chain shape in the table:
			// open something first, then take what it held.
			id = TaskID.MAILBOX_OPEN,
			text_help = new StringLocalized () {
				ru = "Откройте почтовый ящик",
				en = "Open the mailbox"
			}
		},
		new Task () {
			id       = TaskID.MAILBOX_GET,
			item_id  = ItemID.NEWSPAPER,
			required_tasks = new TaskID[] { TaskID.MAILBOX_OPEN },
			text_help = new StringLocalized () {
				ru = "Заберите газету",
				en = "Pick up the newspaper"
			},
			text_result = new StringLocalized () {
				ru = "А вот и свежая пресса! Она прекрасно подлезет под дверь!",
				en = "And here's the latest news! It is perfectly folded and sitting on the doormat!"
			}
		},
		//--- PowerBox ---
		new Task () {
			id       = TaskID.POWERBOX_GET,
			item_id  = ItemID.WIRE,
			text_help = new StringLocalized () {
				ru = "Снимите проволочку с дверей ящика",
				en = "Remove the wire from the box doors"
			},
			text_result = new StringLocalized () {
				ru = "Проволока - прекрасный инструмент, чтобы ковыряться в замках!",
				en = "Wire is the perfect tool for picking locks!"
			}
		},
		new Task () {
			id       = TaskID.POWERBOX_OPEN,
			required_tasks = new TaskID[] { TaskID.POWERBOX_GET },
			text_help = new StringLocalized () {
				ru = "Откройте дверцы щитка",
				en = "Open the doors of the panel"
			}
		},
		//--- Ladder ---
		new Task () {
			id       = TaskID.LADDER_GET,
			item_id  = ItemID.LADDER,
			hide_view_on_complete = true,
			text_help = new StringLocalized () {
				ru = "Заберите лестницу",
				en = "Take the ladder"
			},
			text_result = new StringLocalized () {
				ru = "С такой длинной лестницей все фонарные столбы нам по плечу!",
				en = "With such a tall ladder, we can reach all the lampposts!"
			}
		},
		//--- Budka ---
		new Task () {
			id       = TaskID.SARAY_OPEN,
			text_help = new StringLocalized () {
				ru = "Откройте дверь сарая",
				en = "Open the tent door"
			},
			text_result = new StringLocalized () {
				ru = "Кроме пустого ведра тут ничего нет",
				en = "There is nothing other than an empty bucket"
			}
		},
		new Task () {
			id = TaskID.SARAY_GET,
			item_id  = ItemID.BUCKET,
			required_tasks = new TaskID[] { TaskID.SARAY_OPEN },
			text_help = new StringLocalized () {
				ru = "Заберите ведро",
				en = "Take the bucket"
			},
			text_result = new StringLocalized () {
				ru = "А теперь неплохо бы наполнить его водой...",
				en = "Now it would be nice to fill it with water..."
			}
		},
		new Task () {
			id        = TaskID.LAKE_FEED,
			required_item = ItemID.BUCKET,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "Купаться тут нельзя, но можно набрать воды. Найти бы только ведро...",
				en = "You can't swim there, but you could gather some water. If you only had a bucket..."
			},
			text_help = new StringLocalized () {
				ru = "Наберите в ведро воды",
				en = "Use the bucket to gather some water"
			}
		},
		new Task () {
			id = TaskID.LAKE_GET,
			item_id  = ItemID.BUCKET_WATER,
			required_tasks = new TaskID[] { TaskID.LAKE_FEED },
			text_help = new StringLocalized () {
				ru = "Заберите ведро с водой и наденьте его на карабин",
				en = "Take the bucket of water and put it on the carabiner"
			},
			text_result = new StringLocalized () {
				ru = "Теперь закрепить бы к ручке какой-нибудь крючок и...",
				en = "Now, fasten some sort of hook to the handle and..."
			}
		},
		new Task () {
			id = TaskID.BUDKA_GET,
			item_id  = ItemID.HOOK,
			text_help = new StringLocalized () {
				ru = "Заберите карабин от ошейника",
				en = "Take the carabiner from the collar"
			},
			text_result = new StringLocalized () {
				ru = "На этой штуке можно будет что-нибудь подвесить!",
				en = "You can hang anything off this item!"
			}
		},
		//--- Lantern ---
		new Task () {
			id       = TaskID.LANTERN,
			hide_item_incomplete = true,
			required_item = ItemID.LADDER, 
			text_task = new StringLocalized () {
				ru = "Стоит залезть на этот столб. Но как это сделать?",
				en = "You need to climb onto this post. But how?"
			},
			text_help = new StringLocalized () {
				ru = "Приставьте к столбу лестницу",
				en = "Place the ladder next to the post"
			},
			text_result = new StringLocalized () {
				ru = "Теперь сюда можно забраться!",
				en = "Now you can get up there!"
			}
		},
		new Task () {
			id = TaskID.LANTERN_TOP,
			hide_view_before = true,
			required_tasks = new TaskID[] { TaskID.LANTERN },
			text_help = new StringLocalized () {
				ru = "Заберитесь на фонарь",
				en = "Get to the lantern"
			}
		},
		new Task () {
			id       = TaskID.BUCKET_POWERBOX,
			required_item = ItemID.BUCKET_WATER_HOOK,
			required_tasks = new TaskID[] { TaskID.LANTERN_TOP, TaskID.POWERBOX_OPEN },
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "Отсюда тянется провод прямо к электрощитку.",
				en = "The wire stretches from here directly to the switchboard."
			},
			text_help = new StringLocalized () {
				ru = "Спустите ведро с водой на карабине по проводу вниз",
				en = "Lower the bucket of water onto the carabiner down along the wire"
			}
		},
		//--- Door ---
		new Task () {
			id        = TaskID.DOOR_PAPER,
			required_item = ItemID.NEWSPAPER, 
			text_task = new StringLocalized () {
				ru = "Дверь закрыта изнутри. Но нам надо её открыть!",
				en = " The door is locked from the inside. But we have to open it!"
			},
			text_help = new StringLocalized () {
				ru = "Подсуньте газету под дверь",
				en = "Slip the newspaper under the door"
			}
		},
		new Task () {
			id        = TaskID.DOOR_WIRE,
			required_item = ItemID.WIRE, 
			required_tasks = new TaskID[] { TaskID.DOOR_PAPER },
			text_task = new StringLocalized () {
				ru = "Теперь надо чем-то вытолкнуть ключ из замка",
				en = "Now we need to push the key out of the lock somehow"
			},
			text_help = new StringLocalized () {
				ru = "Вытолкните ключ из замка кусочком проволоки",
				en = "Push the key out of the lock using a piece of wire"
			}
		},
		new Task () {
			id = TaskID.DOOR_GET_KEY,
			item_id  = ItemID.KEY, 
			required_tasks = new TaskID[] { TaskID.DOOR_WIRE },
			text_help = new StringLocalized () {
				ru = "Заберите ключ",
				en = "Take the key"
			}
		},
		new Task () {
			id = TaskID.DOOR_POWER_OFF,
			required_tasks = new TaskID[] { TaskID.BUCKET_POWERBOX },
			text_task = new StringLocalized () {
				ru = "Замок под напряжением. Надо как-то отключить электричество...",
				en = "The lock is electric. We need to turn off the electricity somehow..."
			},
			text_help = new StringLocalized () {
				ru = "Вырубите электричество с помощью ведра воды на карабине",
				en = "Shut off the electricity using a bucket of water on a carabiner"
			}
		},
		new Task () {
			id        = TaskID.DOOR_OPEN,
			required_item = ItemID.KEY, 
			required_tasks = new TaskID[] { TaskID.DOOR_POWER_OFF },
			text_task = new StringLocalized () {
				ru = "Чтобы открыть дверь, нужен ключ!",
				en = "To open the door, you need a key!"
			},
			text_help = new StringLocalized () {
				ru = "Откройте дверь ключом",
				en = " Open the door with the key"
			},
			game_over = true
		},
		//--- Room-2, Light ---
		new Task () {
			id = TaskID.R2_TABLE_GET_MATCHES,
			item_id = ItemID.MATCHES, 
			text_help = new StringLocalized () {
				ru = "Возьмите со столе спички",
				en = "Take the matches off of the table"
			},
			text_result = new StringLocalized () {
				ru = "Теперь мы сможем зажечь лампу!",
				en = "Now we will be able to light the lamp!"
			}
		},
		new Task () {
			id = TaskID.R2_TABLE_OPEN_DRAWER,
			required_tasks = new TaskID[] { TaskID.R2_LAMP_MATCHES_FIRE },
			text_help = new StringLocalized () {
				ru = "Откройте ящик стола",
				en = "Open the drawer"
			}
		},
		new Task () {
			id = TaskID.R2_TABLE_GET_KEY,
			item_id = ItemID.KEY2, 
			required_tasks = new TaskID[] { TaskID.R2_TABLE_OPEN_DRAWER },
			text_help = new StringLocalized () {
				ru = "Заберите ключ",
				en = "Take the key"
			},
			text_result = new StringLocalized () {
				ru = "Теперь надо найти замок, который можно открыть этим ключом",
				en = "Now to find the lock that can be opened with this key"
			}
		},
		new Task () {
			id = TaskID.R2_LAMP_MATCHES_FIRE,
			required_item = ItemID.MATCHES, 
			required_tasks = new TaskID[] { TaskID.R2_TABLE_GET_MATCHES },
			text_task = new StringLocalized () {
				ru = "Эта лампа зажигается только спичкам!",
				en = "This lamp can only be lit with matches!"
			},
			text_help = new StringLocalized () {
				ru = "C помощью спичек и зажгите лампу",
				en = "Light the lamp using the matches"
			},
			text_result = new StringLocalized () {
				ru = "Отлично! Теперь в комнате светло и всё видно!",
				en = "Excellent! Now there is light in the room and everything is visible!"
			}
		},
		new Task () {
			id = TaskID.R2_CANISTER_GET,
			item_id       = ItemID.CANISTER,
			required_tasks = new TaskID[] { TaskID.R2_LAMP_MATCHES_FIRE },
			text_help = new StringLocalized () {
				ru = "Возьмите канистру и запомните схему на стене",
				en = "Take the canister and remember the switches layout on the wall"
			}
		},
		new Task () {
			id = TaskID.R2_SHELF_OPEN,
			required_item = ItemID.KEY2,
			required_tasks = new TaskID[] { TaskID.R2_LAMP_MATCHES_FIRE },
			text_task = new StringLocalized () {
				ru = "Чтобы открыть шкаф, нам нужен ключ!",
				en = "To open the cabinet, you need a key!"
			},
			text_help = new StringLocalized () {
				ru = "Откройте шкаф ключом",
				en = "Open the cabinet with the key"
			}
		},
		new Task () {
			id = TaskID.R2_SHELF_GET_HANDLE,
			item_id       = ItemID.HANDLE,
			required_tasks = new TaskID[] { TaskID.R2_SHELF_OPEN },
			text_help = new StringLocalized () {
				ru = "Заберите рукоятку",
				en = "Take the handle"
			}
		},
		new Task () {
			id = TaskID.R2_CANISTER_TO_ENGINE,
			required_item = ItemID.CANISTER, 
			text_task = new StringLocalized () {
				ru = "Надо запустить генератор, чтобы восстановить электроснабжение",
				en = "You need to start the generator to restore power"
			},
			text_help = new StringLocalized () {
				ru = "Заправьте генератор топливом из канистры",
				en = "Fill the generator with fuel from the canister"
			},
			required_tasks = new TaskID[] { TaskID.R2_LAMP_MATCHES_FIRE }
		},
		new Task () {
			id = TaskID.R2_HANDLE_TO_ENGINE,
			required_item = ItemID.HANDLE, 
			required_tasks = new TaskID[] { TaskID.R2_CANISTER_TO_ENGINE },
			text_help = new StringLocalized () {
				ru = "Заведите генератор с помощью рукоятки",
				en = "Start the generator using the handle"
			}
		},
		new Task () {
			id = TaskID.R2_SWITCHERS,
			required_tasks = new TaskID[] { TaskID.R2_HANDLE_TO_ENGINE },
			text_help = new StringLocalized () {
				ru = "Установите все переключатели в комнате в соответствии со схемой",
				en = "Set all the switches in the room according to the switches layout"
			}
		},
		new Task () {
			id = TaskID.R2_WATCHES,
			repeatable = true,
			required_tasks = new TaskID[] { TaskID.R2_SWITCHERS },
			text_help = new StringLocalized () {
				ru = "Переведите часы в режим будильника и узнайте код",
				en = "Switch the clock to alarm mode and find out the code"
			}
		},
		new Task () {
			id = TaskID.R2_CODE,
			required_tasks = new TaskID[] { TaskID.R2_WATCHES },
			text_task = new StringLocalized () {
				ru = "Кодовый замок открывает дверь. Но вот где найти код?",
				en = "The code opens the door. But where can the code be found?"
			},
			text_help = new StringLocalized () {
				ru = "Введите код, который показывают часы при нажатии",
				en = "Enter the code the clock shows in alarm mode"
			},
			game_over = true
		},
		//--- Room-3 Catalog ---
		new Task () {
			id = TaskID.R3_CATALOGUE,
			repeatable = true,
			text_help = new StringLocalized () {
				ru = "Одна из картинок каталога изображена на картине",
				en = "One of the images from the catalog is shown in the picture"
			}
		},
		new Task () {
			id = TaskID.R3_PIC_SOLVE_PUZZLE,
			text_task = new StringLocalized () {
				ru = "Если собрать картинку, то должен открыться какой-то тайник",
				en = "If you put the picture together, then some sort of cache must be opened"
			},
			text_help = new StringLocalized () {
				ru = "Расставьте кусочки картины по местам, чтобы открыть тайник",
				en = "Put the pieces of the picture in the right places to open the cache"
			}
		},
		new Task () {
			id = TaskID.R3_PIC_GET_TABLETS,
			item_id = ItemID.TABLETS,
			required_tasks = new TaskID[] { TaskID.R3_PIC_SOLVE_PUZZLE },
			text_help = new StringLocalized () {
				ru = "Заберите таблетки и положите их в вазу с водой",
				en = "Take the tablets and put them in the vase with water"
			}
		},
		new Task () {
			id = TaskID.R3_TABLE_GET_VASE,
			item_id       = ItemID.VASE_1,
			text_help = new StringLocalized () {
				ru = "Возьмите со стола вазу с водой",
				en = "Take the vase full of water off of the table"
			}
		},
		new Task () {
			id = TaskID.R3_TREE_VASE,
			required_item = ItemID.VASE_2,
			text_task = new StringLocalized () {
				ru = "Надо полить дерево, но обычная вода ему не поможет!",
				en = "The tree needs to be watered, but regular water will not do the trick!"
			},
			text_help = new StringLocalized () {
				ru = "Полейте дерево водой, смешанной с таблетками",
				en = "Water the tree with the water mixed with tablets"
			}
		},
		new Task () {
			id = TaskID.R3_TREE_GET_LEAF,
			item_id = ItemID.LEAF,
			required_tasks = new TaskID[] { TaskID.R3_TREE_VASE },
			text_help = new StringLocalized () {
				ru = "Сорвите листок с дерева",
				en = "Tear off a leaf from the tree"
			}
		},
		new Task () {
			id = TaskID.R3_FACE_PUT_LEAF,
			required_item = ItemID.LEAF, 
			text_task = new StringLocalized () {
				ru = "На язык явно надо что-то положить!",
				en = "We clearly need to put something on his tongue!"
			},
			text_help = new StringLocalized () {
				ru = "Положите листок на язык идола",
				en = "Place the leaf on the idol's tongue"
			} 
		},
		new Task () {
			id = TaskID.R3_CODE,
			required_tasks = new TaskID[] { TaskID.R3_FACE_PUT_LEAF },
			text_task = new StringLocalized () {
				ru = "Нужно ввести код, чтобы открыть дверь!",
				en = "You need to enter the code to open the door!"
			},
			text_help = new StringLocalized () {
				ru = "Введите код, полученный от идола",
				en = "Enter the code you obtained from the idol"
			},
			game_over = true
		},
		//--- Room-4, Patefon ---
		new Task () {
			id = TaskID.R4_CINEMA,
			text_help = new StringLocalized () {
				ru = "Включите кинопроектор",
				en = "Turn on the projector"
			}
		},
		new Task () {
			id = TaskID.R4_SCREEN_ROTOR,
			required_tasks = new TaskID[] { TaskID.R4_CINEMA },
			text_task = new StringLocalized () {
				ru = "Если крутить ручку, то опустится экран и мы что-нибудь увидем.",
				en = " If you turn the handle, the screen will come down and you will see something."
			},
			text_help = new StringLocalized () {
				ru = "Крутите рукоятку, чтобы опустить экран",
				en = "Turn the handle to lower the screen"
			}
		},
		new Task () {
			id = TaskID.R4_SCREEN_HANDLE_GET,
			item_id = ItemID.ROTOR_HANDLE,
			required_tasks = new TaskID[] { TaskID.R4_SCREEN_ROTOR }
		},
		new Task () {
			id = TaskID.R4_TABLE_OPEN,
			required_tasks = new TaskID[] { TaskID.R4_CINEMA },
			text_help = new StringLocalized () {
				ru = "Откройте ящик стола",
				en = "Open the drawer"
			}
		},
		new Task () {
			id = TaskID.R4_TABLE_VINIL_GET,
			item_id = ItemID.VINIL,
			required_tasks = new TaskID[] { TaskID.R4_TABLE_OPEN },
			text_help = new StringLocalized () {
				ru = "Возьмите пластинку с заклинанием",
				en = "Take the record vinyl with a spell on it"
			}
		},
		new Task () {
			id = TaskID.R4_PATEFON_VINIL,
			required_item = ItemID.VINIL,
			required_tasks = new TaskID[] { TaskID.R4_CINEMA },
			text_task = new StringLocalized () {
				ru = "Чтобы запустить этот патефон нужна пластинка.",
				en = "To start the gramophone, you need a record."
			},
			text_help = new StringLocalized () {
				ru = "Установите пластинку на патефон",
				en = "Put the record vinyl on the gramophone"
			}
		},
		new Task () {
			id = TaskID.R4_PATEFON_HANDLE,
			required_item = ItemID.ROTOR_HANDLE,
			required_tasks = new TaskID[] { TaskID.R4_CINEMA },
			text_task = new StringLocalized () {
				ru = "Чтобы запустить этот патефон нужна рукоятка.",
				en = "To start the gramophone, you need a handle."
			},
			text_help = new StringLocalized () {
				ru = "Вставьте рукоятку в патефон",
				en = "Insert the handle into the gramophone."
			}
		},
		new Task () {
			id = TaskID.R4_PATEFON_START,
			required_tasks = new TaskID[] { TaskID.R4_PATEFON_VINIL, TaskID.R4_PATEFON_HANDLE },
			text_task = new StringLocalized () {
				ru = "Необходимо покрутить ручку патефона, чтобы прозвучало заклинание с пластинки",
				en = "Turn the handle of the gramophone to play the spell from the record"
			},
			text_result = new StringLocalized () {
				ru = "Заклинание с пластинки кое-что изменило в комнате!",
				en = "The spell from the record changed something in the room!"
			}
		},
		new Task () {
			id = TaskID.R4_DIARY_EMPTY,
			required_tasks = new TaskID[] { TaskID.R4_PATEFON_START },
			text_task = new StringLocalized () {
				ru = "Безумные ученые обычно держат на столе свои дневники. Странно, что тут пусто...",
				en = "Mad scientists usually keep their journals on the table. It is strange that the table is clear..." 
			}
		},
		new Task () {
			id = TaskID.R4_DIARY,
			repeatable = true,
			required_tasks = new TaskID[] { TaskID.R4_DIARY_EMPTY },
			text_help = new StringLocalized () {
				ru = "Пролистайте дневник профессора. Запомните время работы в четверг",
				en = "Flip through the professor's journal. Remember the work time on Thursday"
			},
			text_result = new StringLocalized () {
				ru = "Это распорядок дня профессора. Но какой день и какое время нам важно?",
				en = "This is the professor's schedule. But what day and what time is important to us?"
			}
		},
		new Task () {
			id = TaskID.R4_WATCHES,
			required_tasks = new TaskID[] { TaskID.R4_PATEFON_START },
			text_task = new StringLocalized () {
				ru = "Эти часы включают и выключают лифт. Но вот какое время надо выставить?",
				en = "This watch turns the elevator on and off. But when will this be necessary?"
			},
			text_help = new StringLocalized () {
				ru = "Переведите часы на указанное в дневнике время и запустите их",
				en = "Set the watch to the time specified in the diary and start it"
			}
		},
		new Task () {
			id = TaskID.R4_LIFT_START,
			required_tasks = new TaskID[] { TaskID.R4_WATCHES },
			text_task = new StringLocalized () {
				ru = "Лифта нет. Он появится только по расписанию профессора",
				en = "The elevator isn't here. It only appears according to the professor's schedule"
			}
		}, 
		new Task () {
			id = TaskID.R4_LIFT_OPEN,
			game_over = true,
			required_tasks = new TaskID[] { TaskID.R4_LIFT_START },
			text_help = new StringLocalized () {
				ru = "Нажмите кнопку, чтобы открыть лифт и войти",
				en = "Press the button to open the elevator and go inside"
			}
		},
		//--- Room-4 Laboratory ---
		new Task () {
			id = TaskID.R5_AIDS_OPEN,
			text_help = new StringLocalized () {
				ru = "Откройте аптечку",
				en = "Open the first aid kit"
			}
		},
		new Task () {
			id = TaskID.R5_AIDS_SKALPEL,
			item_id = ItemID.SKALPEL,
			required_tasks = new TaskID[] { TaskID.R5_AIDS_OPEN },
			text_help = new StringLocalized () {
				ru = "Возьмите скальпель",
				en = "Take the scalpel"
			}
		},
		new Task () {
			id = TaskID.R5_CRYSTAL_GET,
			item_id       = ItemID.CRYSTAL,
			required_item = ItemID.SKALPEL,
			text_task = new StringLocalized () {
				ru = "Мы не вандалы, но хорошо бы выковырять глаз у этой птички...",
				en = "We are not vandals, but it would be a good idea to dig out the eye of this bird..."
			},
			text_help = new StringLocalized () {
				ru = "С помощью скальпеля выковыряйте кристалл из витража",
				en = "Use the scalpel to dig out the stained glass crystal"
			}
		},
		new Task () {
			id = TaskID.R5_LAMP_GET,
			item_id       = ItemID.LAMP,
			text_help = new StringLocalized () {
				ru = "Разбейте плафон и заберите лампочку",
				en = "Break the lampshade and take the light bulb"
			}
		},
		new Task () {
			id = TaskID.R5_SKULL_CRYSTAL,
			required_item = ItemID.CRYSTAL, 
			text_task = new StringLocalized () {
				ru = "Тут явно не хватает второго глаза. Надо найти и вставить его!",
				en = "It's obviously missing the second eye. We need to find it and put it in!"
			},
			text_help = new StringLocalized () {
				ru = "Вставьте кристалл в череп",
				en = "Place the crystal in the skull"
			}
		},
		new Task () {
			id = TaskID.R5_SKULL_LAMP,
			required_item = ItemID.LAMP,
			text_task = new StringLocalized () {
				ru = "Внутри черепа явно не хватает света. Может туда надо вкрутить лампочку?",
				en = "There is not enough light inside the skull. Maybe we should screw a light bulb in there?"
			},
			text_help = new StringLocalized () {
				ru = "Установите лампочку в череп",
				en = "Install the bulb in the skull"
			},
			required_tasks = new TaskID[] { TaskID.R5_SKULL_CRYSTAL }
		},
		new Task () {
			id = TaskID.R5_KEYBOARD,
			hide_view_before = true,
			text_task = new StringLocalized () {
				ru = "Чтобы лифт активировался, надо ввести нужный код.",
				en = "To activate the elevator, you must enter the correct code."
			},
			text_help = new StringLocalized () {
				ru = "Введите код, который был спрятан под плафоном",
				en = "Enter the code that was hidden under the lampshade"
			},
			required_tasks = new TaskID[] { TaskID.R5_SKULL_LAMP }
		},
		new Task () {
			id = TaskID.R5_GO_DOWN,
			text_task = new StringLocalized () {
				ru = "Если крутить ручку, лифт будет опускаться. Но сначала надо закрыть двери.",
				en = "If you turn the handle, the elevator will go down. But first you need to close the doors."
			},
			text_help = new StringLocalized () {
				ru = "Крутите ручку, чтобы опустить лифт в подвал",
				en = "Turn the handle to lower the elevator to the basement"
			},
			required_tasks = new TaskID[] { TaskID.R5_KEYBOARD }
		},
		new Task () {
			id = TaskID.R5_DOOR_OPEN,
			required_tasks = new TaskID[] { TaskID.R5_GO_DOWN },
			game_over = true
		},
		//--- Room-6 Cloning ---
		new Task () {
			id = TaskID.R6_DRAWER,
			text_help = new StringLocalized () {
				ru = "Откройте ящик стола",
				en = "Open the drawer"
			}
		},
		new Task () {
			id = TaskID.R6_SCREWDRIVER,
			item_id = ItemID.SCREWDRIVER,
			required_tasks = new TaskID[] { TaskID.R6_DRAWER },
			text_help = new StringLocalized () {
				ru = "Заберите отвертку",
				en = "Take the screwdriver"
			}
		},
		new Task () {
			id        = TaskID.R6_OPEN_GRILL,
			required_item = ItemID.SCREWDRIVER,
			text_task = new StringLocalized () {
				ru = "Внутри явно что-то есть! Но голыми руками решетку не отодрать.",
				en = "There is something inside! But you cannot pull out the grill with your bare hands."
			},
			text_help = new StringLocalized () {
				ru = "Открутите решетку отверткой",
				en = "Unscrew the grill using a screwdriver"
			}
		},
		new Task () {
			id = TaskID.R6_GET_EYE,
			item_id = ItemID.EYE,
			required_tasks = new TaskID[] { TaskID.R6_OPEN_GRILL },
			text_help = new StringLocalized () {
				ru = "Заберите глаз ящера",
				en = "Take the lizard's eye"
			}
		},
		new Task () {
			id        = TaskID.R6_DEVICE,
			text_task = new StringLocalized () {
				ru = "Судя по всему надо повернуть элементы конструкции так, чтобы они совпали",
				en = "Apparently you need to rotate the elements of the design so that they match"
			},
			text_help = new StringLocalized () {
				ru = "Поверните элементы конструкции так, чтобы все метки совпали",
				en = "Turn the elements of the design so that all the labels match"
			}
		},
		new Task () {
			id = TaskID.R6_PUT_EYE,
			required_item = ItemID.EYE,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R6_DEVICE },
			text_task = new StringLocalized () {
				ru = "С центре генератора не хватает какой-то детали!",
				en = "The center of the generator is missing some parts!"
			},
			text_help = new StringLocalized () {
				ru = "Вставьте в отверстие глаз ящера",
				en = "Put the lizard's eye into the gap"
			}
		},
		new Task () {
			id = TaskID.R6_POWER,
			required_tasks = new TaskID[] { TaskID.R6_PUT_EYE },
			text_task = new StringLocalized () {
				ru = "Сначала необходимо активировать источник высокой энергии!",
				en = "You must first activate the high energy source!"
			},
			text_help = new StringLocalized () {
				ru = "Включите рубильник, чтобы сжечь сторожевого демона",
				en = "Turn the switch to burn the guard daemon"
			}
		},
		new Task () {
			id        = TaskID.R6_PUZZLE,
			text_task = new StringLocalized () {
				ru = "Восстановите схему, соединив начальный и конечный блок проводами.",
				en = "Restore the circuit by connecting the initial and final units of the wires."
			}
		},
		new Task () {
			id        = TaskID.R6_CODE,
			text_task = new StringLocalized () {
				ru = "Кодовый замок обесточен. Надо это как-то исправить.",
				en = "The code lock has been deactivated. We need to fix it somehow."
			},
			text_help = new StringLocalized () {
				ru = "Введите код, который виден на стене камеры",
				en = "Enter the code seen on the wall of the chamber"
			},
			required_tasks = new TaskID[] { TaskID.R6_PUZZLE, TaskID.R6_POWER }
		},
		new Task () {
			id = TaskID.R6_OPEN_DOOR,
			required_tasks = new TaskID[] { TaskID.R6_CODE, TaskID.R6_POWER },
			text_help = new StringLocalized () {
				ru = "Нажмите кнопку и откройте дверь",
				en = "Press the button and open the door"
			},
			game_over = true
		},
		//--- Room-7 Fire ---
		new Task () {
			id        = TaskID.R7_POWER,
			text_help = new StringLocalized () {
				ru = "Установите все переключатели в помещении в соответствии со схемой",
				en = "Set all the switches in the area according to the switches layout"
			}
		},
		new Task () {
			id   = TaskID.R7_GET_STAIRS,
			hide_view_on_complete = true,
			item_id = ItemID.LADDER,
			text_help = new StringLocalized () {
				ru = "Возьмите лестницу",
				en = "Take the ladder"
			}
		},
		new Task () {
			id     = TaskID.R7_PUT_STAIRS,
			required_item = ItemID.LADDER,
			hide_item_incomplete = true,
			hide_view_before = true,
			required_tasks = new TaskID[] { TaskID.R7_COLOR_BUTTON, TaskID.R7_OPEN_DOOR },
			text_task = new StringLocalized () {
				ru = "До ближайшего мостика слишком далеко! Как бы нам до него добраться?",
				en = "It is too far to the nearest bridge! How can we reach it?"
			},
			text_help = new StringLocalized () {
				ru = "Положите сюда лестницу",
				en = "Place the ladder here"
			}
		},
		new Task () {
			id   = TaskID.R7_BUKET_GET,
			item_id = ItemID.BUCKET,
			text_help = new StringLocalized () {
				ru = "Возьмите ведро и запомните схему, спрятанную под ним",
				en = "Take the bucket and remember the switches layout hidden underneath it"
			}
		},
		new Task () {
			id   = TaskID.R7_BUKET_SAND,
			required_item = ItemID.BUCKET,
			text_task = new StringLocalized () {
				ru = "Ящик с песком.",
				en = "This is a sandbox"
			},
			text_help = new StringLocalized () {
				ru = "Наполните ведро песком.",
				en = "Fill the bucket with sand."
			}
		},
		new Task () {
			id   = TaskID.R7_BUKET_SAND_GET,
			item_id = ItemID.BUKET_SAND,
			required_tasks = new TaskID[] { TaskID.R7_BUKET_SAND },
			text_help = new StringLocalized () {
				ru = "Заберите ведро с песком",
				en = "Take the bucket of sand"
			},
			text_result = new StringLocalized () {
				ru = "Какое тяжелое ведро! Куда бы его теперь поставить?",
				en = "What a heavy bucket! Where do we put it now?"
			}
		},
		new Task () {
			id   = TaskID.R7_BUTTON_BUKET,
			required_item = ItemID.BUKET_SAND,
			required_tasks = new TaskID[] { TaskID.R7_BUKET_SAND_GET },
			text_task = new StringLocalized () {
				ru = "Надо включить энергию и чем-то придавить эту кнопку!",
				en = "You need to switch on the power and weigh down on this button somehow!"
			},
			text_help = new StringLocalized () {
				ru = "Найдите за ящиком схему, а потом поставьте на кнопку ведро с песком",
				en = "Find the picture behind the box and then put the bucket on the key"
			}
		},
		new Task () {
			id     = TaskID.R7_OPEN_DOOR,
			text_task = new StringLocalized () {
				ru = "Включите энергоснабжение и откройте дверь",
				en = "Turn on the power and open the door"
			},
			text_help = new StringLocalized () {
				ru = "Откройте дверь, включив рубильник",
				en = "Open the door by flipping the switch"
			},
			required_tasks = new TaskID[] { TaskID.R7_POWER }
		},
		new Task () {
			id        = TaskID.R7_OPEN_FIRE_SHIELD,
			text_help = new StringLocalized () {
				ru = "Откройте дверцу",
				en = "Open the door"
			}
		},
		new Task () {
			id   = TaskID.R7_GET_WHEEL,
			item_id = ItemID.WHEEL,
			required_tasks = new TaskID[] { TaskID.R7_OPEN_FIRE_SHIELD },
			text_help = new StringLocalized () {
				ru = "Заберите колесо из ящика",
				en = "Take the wheel out of the box"
			}
		},
		new Task () {
			id   = TaskID.R7_PUT_WHEEL,
			required_item = ItemID.WHEEL,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "Тут явно не хватает какой-то детали!",
				en = "It is clearly missing a certain part!"
			},
			text_help = new StringLocalized () {
				ru = "Установите колесо",
				en = "Install the wheel"
			}
		},
		new Task () {
			id   = TaskID.R7_ROT_WHEEL,
			required_tasks = new TaskID[] { TaskID.R7_PUT_WHEEL },
			text_task = new StringLocalized () {
				ru = "Крутите колесо, чтобы выдвинуть мостик",
				en = "Spin the wheel to push the bridge"
			}
		},
		new Task () {
			id   = TaskID.R7_COLOR_BUTTON,
			hide_view_on_complete = true,
			required_tasks = new TaskID[] { TaskID.R7_POWER },
			text_task = new StringLocalized () {
				ru = "Необходимо восстановить электроснабжение и выставить нужные цвета.",
				en = "You need to restore the power and display the necessary colors."
			},
			text_help = new StringLocalized () {
				ru = "Выставите цвета в соответствии с картинкой, спрятанной за стойкой с кнопкой",
				en = "Set the colors according to the picture hidden behind the counter"
			}
		},
		new Task () {
			id   = TaskID.R7_EXIT,
			required_tasks = new TaskID[] { TaskID.R7_COLOR_BUTTON, TaskID.R7_PUT_STAIRS, TaskID.R7_BUTTON_BUKET, TaskID.R7_ROT_WHEEL },
			text_help = new StringLocalized () {
				ru = "Можно выходить!",
				en = "You may leave!"
			},
			game_over = true
		},
		//--- Room-8 Platform ---
		new Task () {
			id        = TaskID.R8_POWER,
			text_help = new StringLocalized () {
				ru = "Включите энергию!",
				en = "Turn on the power!"
			}
		},
		new Task () {
			id = TaskID.R8_COLOR_UNHIDE,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R8_POWER }
		},
		new Task () {
			id = TaskID.R8_COLOR_CODE,
			hide_view_on_complete = true,
			required_tasks = new TaskID[] { TaskID.R8_COLOR_UNHIDE },
			text_help = new StringLocalized () {
				ru = "Установите цвета в соответствии с картинкой на стене",
				en = "Set the colors according to the picture on the wall"
			}
		},
		new Task () {
			id = TaskID.R8_PRINTER_PRINT,
			required_tasks = new TaskID[] { TaskID.R8_COLOR_CODE }
		},
		new Task () {
			id = TaskID.R8_CODE,
			required_tasks = new TaskID[] { TaskID.R8_COLOR_CODE },
			text_help = new StringLocalized () {
				ru = "Введите код, распечатанный на принтере",
				en = "Enter the code printed on the printer"
			}
		},
		new Task () {
			id = TaskID.R8_DOWN_ACTIVATE,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R8_CODE }
		},
		new Task () {
			id = TaskID.R8_DOWN,
			required_tasks = new TaskID[] { TaskID.R8_DOWN_ACTIVATE },
			text_task = new StringLocalized () {
				ru = "Вращайте колесо, чтобы опустить платформу",
				en = "Turn the wheel to lower the platform"
			}
		},
		new Task () {
			id = TaskID.R8_ROTATE_UNHIDE,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R8_POWER }
		},
		new Task () {
			id = TaskID.R8_ROTATE,
			required_tasks = new TaskID[] { TaskID.R8_ROTATE_UNHIDE },
			repeatable = true,
			text_help = new StringLocalized () {
				ru = "С помощью кнопок поверите платформу на 180 градусов вправо",
				en = "Use the button to rotate the platform 180 degrees to the right"
			}
		},
		new Task () {
			id = TaskID.R8_RING_ROTATE_UNHIDE,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R8_POWER }
		},
		new Task () {
			id = TaskID.R8_RING_MOVE_UNHIDE,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R8_POWER }
		},
		new Task () {
			id = TaskID.R8_RING_MOVE,
			required_tasks = new TaskID[] { TaskID.R8_POWER },
			text_task = new StringLocalized () {
				ru = "Это колесо позволяет двигать контактное кольцо",
				en = "This wheel allows you to move the contact ring"
			},
			text_help = new StringLocalized () {
				ru = "Вращая колесо придвиньте кольцо так, чтобы оба кольца совпали",
				en = "Turn the wheel to move the ring so that both rings match"
			}
		},
		new Task () {
			id = TaskID.R8_RING_ROTATE,
			required_tasks = new TaskID[] { TaskID.R8_POWER },
			text_task = new StringLocalized () {
				ru = "Это колесо позволяет поворачивать контактное кольцо",
				en = "This wheel allows you to rotate the contact ring"
			},
			text_help = new StringLocalized () {
				ru = "Вращайте колесо, поверните кольца так, чтобы совпали контакты",
				en = "Turn the wheel to rotate the ring so that both contacts match"
			}
		},
		new Task () {
			id = TaskID.R8_RING_MOVENEAR
		},
		new Task () {
			id = TaskID.R8_RING_ASSEMBLE,
			text_result = new StringLocalized () {
				ru = "Путь свободен!",
				en = "The path is clear!"
			}
		},
		new Task () {
			id        = TaskID.R8_GO,
			hide_view_before = true,
			required_tasks = new TaskID[] { TaskID.R8_RING_ASSEMBLE, TaskID.R8_DOWN },
			text_help = new StringLocalized () {
				ru = "Теперь здесь можно пройти",
				en = "You may pass now"
			},
			game_over = true
		},
		
		//--- LAB Emerald ---
		// Listik
		new Task () {
			id   = TaskID.R9_LEAF_GET,
			item_id = ItemID.LEAF_MAPLE,
			text_help = new StringLocalized () {
				ru = "Возьмите листик из книги",
				en = "Take the leaf out of the book"
			}
		},
		new Task () {
			id   = TaskID.R9_LEAF_BURN,
			required_item = ItemID.LEAF_MAPLE,
			item_id = ItemID.LEAF_BURNED,
			text_task = new StringLocalized () {
				ru = "Так и хочется что-нибудь сжечь в этом огне!",
				en = "And I wanted to burn something in this fire!"
			},
			text_help = new StringLocalized () {
				ru = "Обожгите лист на огне свечи",
				en = "Burn the leaf on the candle's flame"
			}
		},
		
		// Cup
		new Task () {
			id = TaskID.R9_VITRINA2_BREAK,
			text_help = new StringLocalized () {
				ru = "Разбейте стекло",
				en = "Break the glass"
			}
		},
		new Task () {
			id = TaskID.R9_BOTTLE_GET,
			item_id = ItemID.BOTTLE_RED,
			required_tasks = new TaskID[] { TaskID.R9_VITRINA2_BREAK },
			text_help = new StringLocalized () {
				ru = "Заберите бутылку со священной жидкостью",
				en = "Take the bottle of sacred liquid"
			}
		},
		new Task () {
			id = TaskID.R9_VITRINA1_BREAK,
			text_help = new StringLocalized () {
				ru = "Разбейте стекло",
				en = "Break the glass"
			}
		},
		new Task () {
			id   = TaskID.R9_BOTTLE_TO_CUP,
			required_item = ItemID.BOTTLE_RED,
			required_tasks = new TaskID[] { TaskID.R9_VITRINA1_BREAK },
			text_task = new StringLocalized () {
				ru = "Зачем нам пустой кубок?",
				en = "What do we need an empty cup for?"
			},
			text_help = new StringLocalized () {
				ru = "Налейте в кубок жидкость из бутылки",
				en = "Pour the liquid from the bottle into the cup"
			}
		},
		new Task () {
			id = TaskID.R9_CUP_GET,
			item_id = ItemID.CUP_RED,
			required_tasks = new TaskID[] { TaskID.R9_BOTTLE_TO_CUP },
			text_help = new StringLocalized () {
				ru = "Заберите кубок и добавьте в неё горелый лист",
				en = "Take the cup and add the burnt leaf into it"
			}
		},
		new Task () {
			id   = TaskID.R9_CUP_BOIL,
			required_item = ItemID.CUP_YELLOW,
			item_id = ItemID.CUP_WHITE,
			required_tasks = new TaskID[] { TaskID.R9_CUP_GET },
			text_task = new StringLocalized () {
				ru = "Свеча горит ярко, но чайник на ней не вскипятить...",
				en = "The candle is burning brightly, but the kettle on it is not boiling..."
			},
			text_help = new StringLocalized () {
				ru = "Нагрейте кубок на огне свечи",
				en = "Heat the cup on the candle's flame"
			}
		},
		new Task () {
			id = TaskID.R9_CUP_TO_BOOK,
			required_item = ItemID.CUP_WHITE,
			required_tasks = new TaskID[] { TaskID.R9_CUP_BOIL, TaskID.R9_LEAF_GET },
			text_task = new StringLocalized () {
				ru = "Страницы выглядят пустыми. Возможно, их надо чем-нибудь обработать",
				en = "The pages look empty. Maybe they need to be treated somehow"
			},
			text_help = new StringLocalized () {
				ru = "Вылейте содержимое кубка на книгу",
				en = "Pour the contents of the cup onto the book"
			}
		},
		
		// Puzzle
		new Task () {
			id   = TaskID.R9_PUZZLE,
			text_help = new StringLocalized () {
				ru = "Нажимая на элементы соберите картину на стене",
				en = "Press on the elements to assemble the picture on the wall"
			}
		},
		new Task () {
			id = TaskID.R9_RUNES_UNHIDE,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R9_PUZZLE }
		},

		// Code
		new Task () {
			id = TaskID.R9_CODE,
			required_tasks = new TaskID[] { TaskID.R9_RUNES_UNHIDE },
			text_task = new StringLocalized () {
				ru = "Руны надо нажимать в определенной последовательности.",
				en = "The runes need to be pressed in sequence."
			},
			text_help = new StringLocalized () {
				ru = "Нажимайте на руны в последовательности, указанной в книге",
				en = "Press the runes in the sequence shown in the book"
			}
		},
		new Task () {
			id = TaskID.R9_EXIT,
			required_tasks = new TaskID[] { TaskID.R9_CODE },
			game_over = true
		},
		
		//--- CLONING ---
		new Task () {
			id = TaskID.R10_GET_STAKAN,
			item_id = ItemID.STAKAN,
			text_help = new StringLocalized () {
				ru = "Возьмите стакан со стола",
				en = "Take the glass off of the table"
			}
		},
		new Task () {
			id = TaskID.R10_FILL_STAKAN,
			required_item = ItemID.STAKAN,
			item_id = ItemID.STAKAN_WATER,
			text_task = new StringLocalized () {
				ru = "В кране есть вода! Её можно долить в преобразователь!",
				en = "There is water in the faucet! It can be run into the converter!"
			},
			text_help = new StringLocalized () {
				ru = "Налейте в стакан воду из-под крана",
				en = "Run water from the faucet into the glass"
			}
		},
		new Task () {
			id = TaskID.R10_OUT_STAKAN,
			required_item = ItemID.STAKAN_WATER,
			text_task = new StringLocalized () {
				ru = "В преобразователе не хватает воды!",
				en = "There is not enough water in the converter!"
			},
			text_help = new StringLocalized () {
				ru = "Вылейте воду из стакана в преобразователь",
				en = "Pour water from the glass into the converter"
			}
		},
		new Task () {
			id = TaskID.R10_OPEN_DRAWER,
			required_tasks = new TaskID[] { TaskID.R10_GET_STAKAN },
			text_help = new StringLocalized () {
				ru = "Откройте стол",
				en = "Open the drawer"
			}
		},
		new Task () {
			id = TaskID.R10_GET_DROPPER,
			item_id = ItemID.DROPPER,
			required_tasks = new TaskID[] { TaskID.R10_OPEN_DRAWER },
			text_help = new StringLocalized () {
				ru = "Возьмите из стола капельницу",
				en = "Take the tube from the drawer"
			}
		},
		new Task () {
			id = TaskID.R10_OPEN_SHELF,
			text_help = new StringLocalized () {
				ru = "Откройте шкаф",
				en = "Open the glass cabinet"
			}
		},
		new Task () {
			id = TaskID.R10_GET_BOTTLE,
			item_id = ItemID.BOTTLE_WATER,
			required_tasks = new TaskID[] { TaskID.R10_OPEN_SHELF },
			text_help = new StringLocalized () {
				ru = "Заберите бутылку с физраствором",
				en = "Take the bottle of saline solution"
			}
		},
		new Task () {
			id = TaskID.R10_GET_KEY,
			item_id = ItemID.KEY_REF,
			text_help = new StringLocalized () {
				ru = "Возьмите ключ из кармана халата",
				en = "Take the key from the robe pocket"
			}
		},
		new Task () {
			id = TaskID.R10_OPEN_REFREGERATOR,
			required_item = ItemID.KEY_REF,
			text_task = new StringLocalized () {
				ru = "Холодильник заперт на ключ. Возможно, тут находится что-то ценное!",
				en = "The refrigerator is locked. Perhaps there is something valuable inside!"
			},
			text_help = new StringLocalized () {
				ru = "Откройте холодильник ключом",
				en = "Open the refrigerator with the key"
			}
		},
		new Task () {
			id = TaskID.R10_GET_VIAL,
			item_id = ItemID.VIAL_GREEN,
			required_tasks = new TaskID[] { TaskID.R10_OPEN_REFREGERATOR },
			text_help = new StringLocalized () {
				ru = "Заберите из холодильника сыворотку жизни и смешайте с физраствором",
				en = "Take the serum of life out of the refrigerator and mix it with the saline"
			},
			text_result = new StringLocalized () {
				ru = "Это сыворотка жизни. Необходимо ввести её в вену жертвы!",
				en = "This is the serum of life. You need to get it into the victim's vein!"
			}
		},
		new Task () {
			id = TaskID.R10_PUT_BOTTLE,
			required_item = ItemID.BOTTLE_GREEN,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "На капельницу надо установить бутылку с лечебным раствором",
				en = "You need to put a bottle with a healing solution on the pole"
			},
			text_help = new StringLocalized () {
				ru = "Установите бутылку на штатив капельницы",
				en = "Place the bottle on the pole"
			}
		},
		new Task () {
			id = TaskID.R10_PUT_DROPPER,
			required_item = ItemID.DROPPER,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R10_PUT_BOTTLE },
			text_task = new StringLocalized () {
				ru = "Теперь нужна трубка для капельницы",
				en = "Now you need a tube for the pole"
			},
			text_help = new StringLocalized () {
				ru = "Установите трубку для капельницы",
				en = "Place tube on the pole"
			}
		},
		new Task () {
			id = TaskID.R10_GET_PAPER,
			item_id = ItemID.PAPER_PIECE,
			text_help = new StringLocalized () {
				ru = "Выньте из ведра кусочек схемы",
				en = "Take the scrap of the paper out of the bucket"
			}
		},
		new Task () {
			id = TaskID.R10_PUT_PAPER,
			hide_item_incomplete = true,
			required_item = ItemID.PAPER_PIECE,
			text_task = new StringLocalized () {
				ru = "В записях не хватает части листа, надо его найти!",
				en = "Part of a page is missing in the records, you need to find it!"
			},
			text_help = new StringLocalized () {
				ru = "Приложите найденный кусочек бумаги к записям",
				en = "Attach the piece of paper you found to the records"
			}
		},
		new Task () {
			id = TaskID.R10_SET_SWITCHERS,
			text_task = new StringLocalized () {
				ru = "Надо выставить переключатели в нужные положения",
				en = "We need to set the switches in the correct positions"
			},
			text_help = new StringLocalized () {
				ru = "Установите переключатели так, как указано на схеме",
				en = "Set the switches as shown in the records"
			}
		},
		new Task () {
			id = TaskID.R10_SET_OSCILL,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R10_SET_SWITCHERS },
			text_task = new StringLocalized () {
				ru = "Видимо, надо крутить рукоятки, чтобы получить изображение",
				en = "Apparently, we need to turn the handle to get the image"
			},
			text_help = new StringLocalized () {
				ru = "Крутя рукоятки расположите линии так, чтобы получилась пентаграмма",
				en = "Turn the handle to place the lines in the form of a pentagram"
			}
		},
		new Task () {
			id = TaskID.R10_POWER,
			required_tasks = new TaskID[] {
				TaskID.R10_OUT_STAKAN, TaskID.R10_SET_SWITCHERS, 
				TaskID.R10_PUT_DROPPER, TaskID.R10_PUT_BOTTLE, TaskID.R10_SET_OSCILL
			},
			text_help = new StringLocalized () {
				ru = "Включите рубильник на преобразователе",
				en = "Flip the switch on the convertor"
			}
		},
		new Task () {
			id = TaskID.R10_SWITCHERS_LAMP,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R10_SET_SWITCHERS }
		},
		new Task () {
			id = TaskID.R10_CORPSE_ALIVE,
			required_tasks = new TaskID[] { TaskID.R10_POWER }
		},
		new Task () {
			id = TaskID.R10_GHOST_OUT,
			required_tasks = new TaskID[] { TaskID.R10_POWER }, 
			text_result = new StringLocalized () {
				ru = "Пленник ожил! Теперь можно уходить!",
				en = "The prisoner is alive! Now we can go!"
			}
		},
		new Task () {
			id = TaskID.R10_CODE,
			text_help = new StringLocalized () {
				ru = "Введите код, указанный на мониторе, чтобы открыть дверь",
				en = "Enter the code shown on the monitor to open the door"
			},
			game_over = true
		},
		//--- TUALET ---
		new Task () {
			id = TaskID.R11_GET_TOOL,
			item_id = ItemID.TOOL,	
			text_help = new StringLocalized () {
				ru = "Возьмите гаечный ключ",
				en = "Take the wrench"
			}
		},
		new Task () {
			id = TaskID.R11_OPEN_PODSOBKA,
			hide_view_on_complete = true,
			text_help = new StringLocalized () {
				ru = "Откройте подсобку",
				en = "Unlock the back room"
			}
		},
		new Task () {
			id = TaskID.R11_FOCUS_PODSOBKA,
			required_tasks = new TaskID[] { TaskID.R11_OPEN_PODSOBKA }
		},
		new Task () {
			id = TaskID.R11_GET_KEY1,
			item_id = ItemID.KEY2,	
			text_help = new StringLocalized () {
				ru = "Снимите ключ с крючка",
				en = "Take down the key from the hook"
			}
		},
		new Task () {
			id = TaskID.R11_OPEN_TOILET,
			hide_view_on_complete = true,
			text_help = new StringLocalized () {
				ru = "Откройте дверь",
				en = "Open the door"
			}
		},
		new Task () {
			id = TaskID.R11_OPEN_TECH,
			required_item = ItemID.KEY2,
			text_task = new StringLocalized () {
				ru = "Чтобы открыть этот ящик нам нужен ключ",
				en = "To unlock this cabinet, you need a key!"
			},
			text_help = new StringLocalized () {
				ru = "Используя ключ откройте шкаф",
				en = "Use the key to open the cabinet"
			}
		},
		new Task () {
			id = TaskID.R11_USE_WHEEL,
			required_tasks = new TaskID[] { TaskID.R11_OPEN_TECH },
			text_help = new StringLocalized () {
				ru = "Вращая колесо перекройте водоснабжение",
				en = "Turn the wheel to shut off the water supply"
			}
		},
		new Task () {
			id = TaskID.R11_OPEN_UNITAZ,
			required_item = ItemID.TOOL,
			text_task = new StringLocalized () {
				ru = "Что за дурацкая конструкция? Без гаечного ключа не открыть!",
				en = "What's with this stupid design? It won't open without a wrench!"
			},
			text_help = new StringLocalized () {
				ru = "Используя гаечный ключ откройте крышку унитаза",
				en = "Use the wrench to open the toilet seat"
			}
		},
		new Task () {
			id = TaskID.R11_GET_KEY2,
			item_id = ItemID.KEY,	
			required_tasks = new TaskID[] { TaskID.R11_OPEN_UNITAZ, TaskID.R11_USE_WHEEL },
			text_task = new StringLocalized () {
				ru = "Чтобы убрать отсюда воду, нужно отключить водоснабжение",
				en = "To remove the water from here, you need to turn off the water supply"
			},
			text_help = new StringLocalized () {
				ru = "Спустите воду из унитаза, чтобы добраться до ключа",
				en = "Drain the water from the toilet to get to the key"
			}
		},
		new Task () {
			id = TaskID.R11_EXIT,
			required_item = ItemID.KEY,	
			text_task = new StringLocalized () {
				ru = "Дверь закрыта. Наверняка ключ спрятан где-то поблизости",
				en = "The door is locked. The key is probably hidden somewhere nearby"
			},
			text_help = new StringLocalized () {
				ru = "С помощью найденного ключа откройте дверь",
				en = "Use the key you found to open the door"
			},
			game_over = true
		},
		//--- Evil Time ---
		new Task () {
			id = TaskID.R12_VIEW_TABLE
		},
		new Task () {
			id = TaskID.R12_GET_TOOL,
			item_id = ItemID.SCREWDRIVER,
			text_help = new StringLocalized () {
				ru = "Возьмите отвертку из ящика",
				en = "Take the screwdriver out of the box"
			}
		},
		new Task () {
			id = TaskID.R12_OPEN_WATCHES,
			required_item = ItemID.SCREWDRIVER,
			text_task = new StringLocalized () {
				ru = "Корпус этих электронных часов скреплен винтиками",
				en = "This watch's case is secured with electronic screws"
			},
			text_help = new StringLocalized () {
				ru = "С помощью отвёртки откройте часы",
				en = "Use a screwdriver to open the watch"
			}
		},
		new Task () {
			id = TaskID.R12_GET_BATTERY_1,
			item_id = ItemID.BATTERY1,
			required_tasks = new TaskID[] { TaskID.R12_OPEN_WATCHES },
			text_help = new StringLocalized () {
				ru = "Вытащите батарейку",
				en = "Take out the battery"
			}
		},
		new Task () {
			id = TaskID.R12_OPEN_SHELF,
			hide_view_on_complete = true,
			text_help = new StringLocalized () {
				ru = "Откройте шкаф",
				en = "Open the cabinet"
			}
		},
		new Task () {
			id = TaskID.R12_OPEN_DEVICE,
			required_tasks = new TaskID[] { TaskID.R12_OPEN_SHELF },
			text_help = new StringLocalized () {
				ru = "Отройте крышку прибора",
				en = "Open the cover of the device"
			}
		},
		new Task () {
			id = TaskID.R12_GET_BATTERY_2,
			item_id = ItemID.BATTERY2,
			required_tasks = new TaskID[] { TaskID.R12_OPEN_DEVICE },
			text_help = new StringLocalized () {
				ru = "Вытащите батарейку",
				en = "Take out the battery"
			}
		},
		new Task () {
			id = TaskID.R12_OPEN_FONAR,
			text_help = new StringLocalized () {
				ru = "Откройте фонарик",
				en = "Open the flashlight"
			}
		},
		new Task () {
			id = TaskID.R12_PLACE_BATTERY_1,
			required_item = ItemID.BATTERY1, 
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R12_OPEN_FONAR },
			text_task = new StringLocalized () {
				ru = "Нужна батарейка",
				en = "We need a battery!"
			},
			text_help = new StringLocalized () {
				ru = "Вставьте батарейку",
				en = "Insert the battery"
			}
		},
		new Task () {
			id = TaskID.R12_PLACE_BATTERY_2,
			required_item = ItemID.BATTERY2, 
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R12_OPEN_FONAR },
			text_task = new StringLocalized () {
				ru = "Нужна батарейка",
				en = "We need a battery"
			},
			text_help = new StringLocalized () {
				ru = "Вставьте вторую батарейку",
				en = "Insert the second battery"
			}
		},
		new Task () {
			id = TaskID.R12_LIGHT_FONAR,
			required_tasks = new TaskID[] { TaskID.R12_PLACE_BATTERY_1, TaskID.R12_PLACE_BATTERY_2 },
			text_help = new StringLocalized () {
				ru = "Включите фонарик",
				en = "Turn on the flashlight"
			}
		},
		new Task () {
			id = TaskID.R12_GET_FONAR,
			hide_view_on_complete = true,
			required_tasks = new TaskID[] { TaskID.R12_LIGHT_FONAR },
			text_help = new StringLocalized () {
				ru = "Возьмите фонарик",
				en = "Take the flashlight"
			}
		},	
		new Task () {
			id = TaskID.R12_OPEN_PIPES,
			hide_view_on_complete = true,
			text_help = new StringLocalized () {
				ru = "Откройте технический шкаф",
				en = "Open the technical closet"
			}
		},
		new Task () {
			id = TaskID.R12_PUZZLE_PIPES,
			hide_view_before = true,
			hide_view_on_complete = true,
			required_tasks = new TaskID[] { TaskID.R12_OPEN_PIPES },
			text_task = new StringLocalized () {
				ru = "Восстановите систему отопления",
				en = "Restore the heating system"
			}
		},
		new Task () {
			id = TaskID.R12_UNFREEZE,
			text_help = new StringLocalized () {
				ru = "Протирая пальцем разморозь стену",
				en = "Wipe the wall with your finger to unfreeze it"
			}
		},
		new Task () {
			id = TaskID.R12_GET_KEY_PIECE1,
			item_id = ItemID.KEY_PIECE1,
			hide_view_on_complete = true,
			text_help = new StringLocalized () {
				ru = "Заберите первый обломок ключа",
				en = "Take the first piece of the key"
			}
		},
		new Task () {
			id = TaskID.R12_GET_KEY_PIECE2,
			item_id = ItemID.KEY_PIECE2,
			text_help = new StringLocalized () {
				ru = "Возьмите второй обломок ключа",
				en = "Take the second piece of the key"
			}
		},
		new Task () {
			id = TaskID.R12_PUT_KEY_PIECE1,
			required_item = ItemID.KEY_PIECE1,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "Мыло очень мягкое. Прекрасный материал для изготовления отпечатков",
				en = "Soap is very soft. It is excellent material to make prints from."
			},
			text_help = new StringLocalized () {
				ru = "Приложите первый обломок ключа к мылу",
				en = "Put the first piece of the key against the soap"
			}
		},
		new Task () {
			id = TaskID.R12_PUT_KEY_PIECE2,
			required_item = ItemID.KEY_PIECE2,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "Мыло достаточно мягкое, чтобы сделать отпечаток",
				en = "Soap is soft enough to make an imprint on"
			},
			text_help = new StringLocalized () {
				ru = "Приложите вторую часть ключа к мылу",
				en = "Put the second piece of the key against the soap"
			}
		},
		new Task () {
			id = TaskID.R12_GET_SOAP_STAMP,
			item_id = ItemID.SOAP_STAMP,
			required_tasks = new TaskID[] { TaskID.R12_PUT_KEY_PIECE1, TaskID.R12_PUT_KEY_PIECE2 },
			text_help = new StringLocalized () {
				ru = "Заберите мыло с отпечатком ключа и налейте туда жидкость из пузырька",
				en = "Take the soap with the key imprint and pour in the liquid from the bubble"
			}
		},
		new Task () {
			id = TaskID.R12_GET_VIAL,
			item_id = ItemID.VIAL_FROST,
			text_help = new StringLocalized () {
				ru = "Возьмите бутылку с жидкостью",
				en = "Take the bottle of liquid"
			},
			text_result = new StringLocalized () {
				ru = "Этот быстрозамерзающий раствор для изготовления ледяных фигурок",
				en = "This is a rapidly freezing solution for manufacturing ice figures"
			}
		},
		new Task () {
			id = TaskID.R12_UNFREEZE_DOOR,
			text_task = new StringLocalized () {
				ru = "Под слоем льда что-то есть...",
				en = "There is something under the ice layer..."
			},
			text_help = new StringLocalized () {
				ru = "Водя пальцем по стене разморозьте секретную дверцу",
				en = "Move your finger along the wall to unfreeze the secret door"
			}
		},
		new Task () {
			id = TaskID.R12_OPEN_FROST,	
			required_tasks = new TaskID[] { TaskID.R12_UNFREEZE_DOOR },
			text_help = new StringLocalized () {
				ru = "Откройте секретную дверцу",
				en = "Open the secret door"
			}
		},
		new Task () {
			id = TaskID.R12_FREEZE_SOAP_STAMP,
			required_item = ItemID.SOAP_WATER,
			required_tasks = new TaskID[] { TaskID.R12_OPEN_FROST },
			text_help = new StringLocalized () {
				ru = "Поместите в морозильник мыло с жидкостью",
				en = "Place the soap with liquid in it in the freezer"
			}
		},
		new Task () {
			id = TaskID.R12_GET_KEY_FROZEN,
			item_id = ItemID.KEY_FROZEN,
			required_tasks = new TaskID[] { TaskID.R12_FREEZE_SOAP_STAMP },
			text_help = new StringLocalized () {
				ru = "Заберите ледяную копию ключа",
				en = "Take the ice copy of the key"
			}
		},
		new Task () {
			id = TaskID.R12_ROTOR_VIEW1,
			required_tasks = new TaskID[] { TaskID.R12_GET_KEY_FROZEN },
			text_task = new StringLocalized () {
				ru = "Не время включать отопление! Нам еще понадобится холод!",
				en = "It's not yet time to turn on the heat! We still need the cold!"
			}
		},
		new Task () {
			id = TaskID.R12_ROTOR_VIEW2,
			required_tasks = new TaskID[] { TaskID.R12_PUZZLE_PIPES, TaskID.R12_GET_KEY_FROZEN },
			text_task = new StringLocalized () {
				ru = "Сначала необходимо восстановить систему теплоснабжения!",
				en = "First, you need to restore the heating system!"
			}
		},
		new Task () {
			id = TaskID.R12_ROTOR,
			required_tasks = new TaskID[] { TaskID.R12_ROTOR_VIEW2 },
			text_task = new StringLocalized () {
				ru = "Чтобы включить отопление надо крутить колесо",
				en = "To turn on the heat, you need to turn the wheel"
			},
			text_help = new StringLocalized () {
				ru = "Вращая колесо включите отопление",
				en = "Turn the wheel to turn on the heat"
			}
		},
		new Task () {
			id = TaskID.R12_VIEW_DOOR,
			required_tasks = new TaskID[] { TaskID.R12_ROTOR },
			text_task = new StringLocalized () {
				ru = "Сначала необходимо включить отопление и выпустить призрака!",
				en = "First, you must turn on the heat and release the ghost!"
			}
		},
		new Task () {
			id = TaskID.R12_OPEN_DOOR,
			required_item = ItemID.KEY_FROZEN,
			required_tasks = new TaskID[] { TaskID.R12_VIEW_DOOR },
			text_help = new StringLocalized () {
				ru = "С помощью ледяного ключа откройте дверь",
				en = "Use the ice key to open the door"
			},
			game_over = true
		},
		//--- Nelogic Exit ---
		new Task () {
			id = TaskID.R13_ICES_1,
			text_task = new StringLocalized () {
				ru = "По слоем льда что-то есть!",
				en = "There is something under the ice layer!"
			},
			text_help = new StringLocalized () {
				ru = "Разморозь картинку",
				en = "Unfreeze the picture on the wall"
			}
		},
		new Task () {
			id = TaskID.R13_ICES_2,
			text_task = new StringLocalized () {
				ru = "По инеем видна какая-то картинка!",
				en = "There is some sort of picture under the hoarfrost!"
			},
			text_help = new StringLocalized () {
				ru = "Разморозь наледь",
				en = "Unfreeze the picture on the wall"
			}
		},
		new Task () {
			id = TaskID.R13_ICES_3,
			text_task = new StringLocalized () {
				ru = "Тут что-то есть!",
				en = "There's something there!"
			},
			text_help = new StringLocalized () {
				ru = "Сотри изморозь",
				en = "Wipe away the rime"
			}
		},
		new Task () {
			id = TaskID.R13_ICES_4,
			text_task = new StringLocalized () {
				ru = "Здесь что-то виднеется!",
				en = "Something is visible here!"
			},
			text_help = new StringLocalized () {
				ru = "Разморозь картинку на этой стене",
				en = "Unfreeze the picture on this wall"
			}
		},
		new Task () {
			id = TaskID.R13_ICES_5,
			text_task = new StringLocalized () {
				ru = "Под наледью что-то есть!",
				en = "There is something under the frost!"
			},
			text_help = new StringLocalized () {
				ru = "Очисти стену от льда",
				en = "Clear the ice off of the wall"
			}
		},
		new Task () {
			id = TaskID.R13_COLOR_CODE,
			hide_skin_before = true,
			required_tasks = new TaskID[] { TaskID.R13_ICES_1 },
			text_task = new StringLocalized () {
				ru = "Похоже, что это код отключения первого охлаждающего вентилятора",
				en = "It seems that this is the code to disable the first cooling fan"
			},
			text_help = new StringLocalized () {
				ru = "Установи цветовой код в соответствии с размороженными картинками",
				en = "Set the color code in accordance with the pictures that thawed out"
			}
		},
		new Task () {
			id = TaskID.R13_START_PROPELLER_1
		},
		new Task () {
			id = TaskID.R13_STOP_PROPELLER_1,
			required_tasks = new TaskID[] { TaskID.R13_COLOR_CODE }
		},
		new Task () {
			id = TaskID.R13_START_PROPELLER_2
		},
		new Task () {
			id = TaskID.R13_GET_STICK,
			item_id = ItemID.STICK,
			text_help = new StringLocalized () {
				ru = "Выломай прут из ограждения",
				en = "Pull the stick out of the fence"
			}
		},
		new Task () {
			id = TaskID.R13_STOP_PROPELLER_2,
			required_item = ItemID.STICK,
			hide_item_unavailable = true,
			text_task = new StringLocalized () {
				ru = "Надо как-то заблокировать этот вентилятор, чтобы остановить охлаждение",
				en = "We must somehow block the fan to stop the cooling"
			},
			text_help = new StringLocalized () {
				ru = "Воткни между лопастями прут, чтобы остановить вентилятор",
				en = "Insert the rod between the blades to stop the fan"
			}
		},
		new Task () {
			id = TaskID.R13_OPEN_SWITCHERS,
			text_help = new StringLocalized () {
				ru = "Открой крышку с переключателями",
				en = "Open the lid with the switches"
			}
		},
		new Task () {
			id = TaskID.R13_SET_SWITCHERS,
			required_tasks = new TaskID[] { TaskID.R13_OPEN_SWITCHERS },
			text_task = new StringLocalized () {
				ru = "Правильное положение кранов перекроет подачу хладагента",
				en = "The correct position of the valves will shut off the refrigerant"
			},
			text_help = new StringLocalized () {
				ru = "Установите переключатели в соответствии со схемой на стене",
				en = "Set the switches according to the switches layout on the wall"
			}
		},
		new Task () {
			id = TaskID.R13_UNFREEZE_DOOR,
			required_tasks = new TaskID[] { TaskID.R13_SET_SWITCHERS, TaskID.R13_STOP_PROPELLER_1, TaskID.R13_STOP_PROPELLER_2 },
			text_task = new StringLocalized () {
				ru = "Чтобы открыть дверь, её необходимо разморозить",
				en = "The door must be thawed to open it"
			}
		},
		new Task () {
			id = TaskID.R13_CODE,
			required_tasks = new TaskID[] { TaskID.R13_UNFREEZE_DOOR },
			text_help = new StringLocalized () {
				ru = "Введите код, указанный на стене слева",
				en = "Enter the code shown on the wall to the left"
			}
		},
		new Task () {
			id = TaskID.R13_OPEN_DOOR,
			required_tasks = new TaskID[] { TaskID.R13_CODE },
			text_help = new StringLocalized () {
				ru = "Откройте дверь и выходите",
				en = "Open the door and go out"
			},
			game_over = true
		},
		
		//--- Sunrise ---
		new Task () {
			id = TaskID.R14_PUZZLE1,
			text_help = new StringLocalized () {
				ru = "Разгадай первую цифру",
				en = "Guess the first digit"
			}
		},
		new Task () {
			id = TaskID.R14_PUZZLE2,
			text_help = new StringLocalized () {
				ru = "Отгадай вторую цифру",
				en = "Guess the second digit"
			}
		},
		new Task () {
			id = TaskID.R14_PUZZLE3,
			text_help = new StringLocalized () {
				ru = "Угадай третью цифру",
				en = "Guess the third digit"
			}
		},
		new Task () {
			id = TaskID.R14_PUZZLE4,
			text_help = new StringLocalized () {
				ru = "Угадай четвертую цифру",
				en = "Guess the fourth digit"
			}
		},
		new Task () {
			id = TaskID.R14_CODE,
			text_help = new StringLocalized () {
				ru = "Введи код, состоящий из отгаданных цифр",
				en = "Enter the code consisting of the digits you guessed"
			}
		},
		new Task () {
			id = TaskID.R14_CORR_LIGHT,
			hide_view_on_complete = true,
			text_help = new StringLocalized () {
				ru = "Включи свет в коридоре",
				en = "Turn on the light in the corridor"
			}
		},
		new Task () {
			id   = TaskID.R14_ROTOR_UP,
			required_tasks = new TaskID[] { TaskID.R14_CODE },
			text_task = new StringLocalized () {
				ru = "Этой штукой можно открыть дверь",
				en = "The door can be opened using this thing"
			},
			text_help = new StringLocalized () {
				ru = "Вращая колесо подними дверь",
				en = "Turn the wheel to raise the door"
			},
		},
		new Task () {
			id   = TaskID.R14_GET_BRICK,
			item_id = ItemID.BRICK,
			required_tasks = new TaskID[] { TaskID.R14_ROTOR_UP },
			text_help = new StringLocalized () {
				ru = "Подбери булыжник из кучи мусора",
				en = "Take the brick out of the garbage pile"
			},
		},
		new Task () {
			id   = TaskID.R14_PUT_BRICK,
			required_item = ItemID.BRICK,
			hide_item_incomplete = true,
			hide_view_on_complete = true,
			required_tasks = new TaskID[] { TaskID.R14_GET_BRICK },
			text_help = new StringLocalized () {
				ru = "Подложи сюда подобранный булыжник",
				en = "Place the brick you picked up here"
			},
		},
		new Task () {
			id   = TaskID.R14_GET_CORD1,
			required_tasks = new TaskID[] { TaskID.R14_ROTOR_UP },
			item_id = ItemID.CORD1,
			text_help = new StringLocalized () {
				ru = "Отвяжи шнурок с первого ботинка",
				en = "Untie the first shoelace"
			}
		},
		new Task () {
			id   = TaskID.R14_GET_CORD2,
			item_id = ItemID.CORD2,
			required_tasks = new TaskID[] { TaskID.R14_GET_CORD1 },
			text_help = new StringLocalized () {
				ru = "Сними второй шнурок и свяжи его с первым",
				en = "Take out the second shoelace and tie it to the first"
			},
		},
		new Task () {
			id   = TaskID.R14_OPEN_AIDS,
			text_help = new StringLocalized () {
				ru = "Открой аптечку",
				en = "Open the first aid kit"
			},
		},
		new Task () {
			id   = TaskID.R14_GET_BANDAGE,
			item_id = ItemID.BANDAGE,
			required_tasks = new TaskID[] { TaskID.R14_OPEN_AIDS },
			text_help = new StringLocalized () {
				ru = "Возьми бинт",
				en = "Take the bandage"
			},
		},
		new Task () {
			id   = TaskID.R14_GET_TNT,
			item_id = ItemID.TNT,
			text_help = new StringLocalized () {
				ru = "Возьми динамит и свяжи его бинтом",
				en = "Take the dynamite and tie it to the bandage"
			},
		},
		new Task () {
			id   = TaskID.R14_PUT_TNT,
			required_item = ItemID.TNT_BANDED,
			hide_item_incomplete = true,
			text_help = new StringLocalized () {
				ru = "Положи динамит под дверь",
				en = "Put the dynamite under the door"
			},
		},
		new Task () {
			id   = TaskID.R14_PUT_CORD,
			required_item = ItemID.CORDS,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R14_PUT_TNT },
			text_help = new StringLocalized () {
				ru = "Привяжи шнурки к динамиту",
				en = "Tie the showlaces to the dynamite"
			},
		},
		new Task () {
			id   = TaskID.R14_GET_MATCHES,
			item_id = ItemID.MATCHES,
			text_help = new StringLocalized () {
				ru = "Возьми спички",
				en = "Take the matches"
			},
		},
		new Task () {
			id   = TaskID.R14_GET_VIAL,
			item_id = ItemID.VIAL_SPIRT,
			text_help = new StringLocalized () {
				ru = "Возьми с полки бутылку со спиртом",
				en = "Take the bottle of alcohol off the shelf"
			},
		},
		new Task () {
			id   = TaskID.R14_PUT_VIAL,
			required_item = ItemID.VIAL_SPIRT,
			hide_view_before = true,
			required_tasks = new TaskID[] { TaskID.R14_PUT_CORD },
			text_help = new StringLocalized () {
				ru = "Полей шнурки спиртом",
				en = "Douse the laces in alcohol"
			},
		},
		new Task () {
			id        = TaskID.R14_ROTOR_DOWN,
			required_tasks = new TaskID[] { TaskID.R14_PUT_VIAL, TaskID.R14_PUT_BRICK },
			text_task = new StringLocalized () {
				ru = "Ещё рано закрывать дверь",
				en = "It is too early to close the door"
			},
			text_help = new StringLocalized () {
				ru = "Вращая колесо опусти дверь",
				en = "Turn the wheel to lower the door"
			}
		},
		new Task () {
			id   = TaskID.R14_EXPLODE,
			required_item = ItemID.MATCHES,
			required_tasks = new TaskID[] { TaskID.R14_ROTOR_DOWN },
			text_task = new StringLocalized () {
				ru = "Отличный получился шнур! Он будет чудесно гореть!",
				en = "The lace turned out very well! It will burn wonderfully!"
			},
			text_help = new StringLocalized () {
				ru = "Подожги шнур спичками",
				en = "Light the lace using matches"
			}
		},
		new Task () {
			id        = TaskID.R14_ROTOR_UP2,
			required_tasks = new TaskID[] { TaskID.R14_EXPLODE },
			text_help = new StringLocalized () {
				ru = "Вращая колесо ещё раз открой дверь",
				en = "Turn the wheel one more time to open the door"
			}
		},
		new Task () {
			id        = TaskID.R14_EXIT,
			hide_view_before = true,
			required_tasks = new TaskID[] { TaskID.R14_ROTOR_UP2 },
			text_help = new StringLocalized () {
				ru = "Теперь можно выходить!",
				en = "Now you can leave!"
			},
			game_over = true
		},
		//--- TripleChange ---
		new Task () {
			id = TaskID.R15_LIGHT,
			text_help = new StringLocalized () {
				ru = "Включите свет в коридоре",
				en = "Turn on the light in the corridor"
			}
		},
		new Task () {
			id = TaskID.R15_FLOOR,
			hide_view_on_complete = true,
			text_task = new StringLocalized () {
				ru = "Этот вороток управляет выдвижным мостиком!",
				en = "This crank controls the retractable bridge!"
			},
			text_help = new StringLocalized () {
				ru = "Вращая колесо надо выдвинуть мост",
				en = "You need to turn the wheel to extend the bridge"
			}
		},
		new Task () {
			id = TaskID.R15_ROTOR1,
			hide_view_before = true,
			required_tasks = new TaskID[] { TaskID.R15_FLOOR },
			text_task = new StringLocalized () {
				ru = "Этот вороток поможет поставить на место мостки",
				en = "This crank will help put the catwalk in place"
			},
			text_help = new StringLocalized () {
				ru = "Вращайте этот вороток до тех пор, пока второй мост не встанет на место",
				en = "Turn this crank until the second bridge is in place"
			}
		},
		new Task () {
			id = TaskID.R15_ROTOR2,
			hide_view_before = true,
			required_tasks = new TaskID[] { TaskID.R15_FLOOR },
			text_task = new StringLocalized () {
				ru = "Этот вороток поможет поставить на место мостки",
				en = "This crank will help put the catwalk in place"
			},
			text_help = new StringLocalized () {
				ru = "Крутите этот вороток, пока третий мостик не встанет на место",
				en = "Turn this crank until the third bridge is in place"
			}
		},
		new Task () {
			id = TaskID.R15_BRIDGES_ASSEMBLED,
			text_result = new StringLocalized () {
				ru = "Мост собран! Теперь можно пройти к выходу!",
				en = "The bridge is assembled! Now you can get to the exit!"
			}
		},
		new Task () {
			id = TaskID.R15_EXIT,
			hide_view_before = true,
			required_tasks = new TaskID[] { TaskID.R15_BRIDGES_ASSEMBLED },
			text_help = new StringLocalized () {
				ru = "Включите рубильник, чтобы открыть дверь",
				en = "Flip the switch to open the door"
			}
		},
		new Task () {
			id = TaskID.R15_CHECK_BRIDGE2 
		},
		new Task () {
			id = TaskID.R15_CHECK_BRIDGE3 
		},	
		new Task () {
			id = TaskID.R15_OPEN_DOOR,
			required_tasks = new TaskID[] { TaskID.R15_EXIT },
			game_over = true 
		},
		//--- Deadlock ---
		new Task () {
			id = TaskID.R16_GET_MATCHES,
			item_id = ItemID.MATCHES,
			text_help = new StringLocalized () {
				ru = "Возьмите со стола спички",
				en = "Take the matches off the table"
			}
		},
		new Task () {
			id = TaskID.R16_PUT_MATCHES,
			required_item = ItemID.MATCHES,
			text_task = new StringLocalized () {
				ru = "Эту лампу можно зажечь только спичками",
				en = "This lamp can only be lit using matches"
			},
			text_help = new StringLocalized () {
				ru = "С помощью спичек зажгите лампу",
				en = "Light the lamp using the matches"
			}
		},
		new Task () {
			id = TaskID.R16_GET_LAMP,
			item_id = ItemID.LAMP,
			hide_view_on_complete = true,
			required_tasks = new TaskID[] { TaskID.R16_PUT_MATCHES },
			text_task = new StringLocalized () {
				ru = "Если выкрутить лампочку, то будет слишком темно и призрак сможет убить нас!",
				en = " If you unscrew the light bulb, it will be too dark and the ghost will be able to kill us!"
			},
			text_help = new StringLocalized () {
				ru = "Выкрутите лампочку из фонаря",
				en = "Unscrew the light bulb off of the lantern"
			}
		},
		new Task () {
			id = TaskID.R16_BREAK_WALL_1,
			text_task = new StringLocalized () {
				ru = "За этой стеной явно что-то есть!",
				en = "There is clearly something behind this wall!"
			},
			text_help = new StringLocalized () {
				ru = "На стене трещина! Надо её сломать!",
				en = "There is a crack in the wall! It must be broken!"
			}
		},
		new Task () {
			id = TaskID.R16_BREAK_WALL_2,
			text_task = new StringLocalized () {
				ru = "В стене что-то спрятано! Надо попробовать сломать её!",
				en = "Something is hidden in the wall! We must try to break it!"
			},
			text_help = new StringLocalized () {
				ru = "За этой стеной что-то есть! Сломайте её!",
				en = "There is something behind this wall! Break it!"
			}
		},
		new Task () {
			id = TaskID.R16_GET_VIAL,
			item_id = ItemID.VIAL_PURE,
			hide_view_before = true,
			hide_view_on_complete = true,
			required_tasks = new TaskID[] { TaskID.R16_BREAK_WALL_1 },
			text_help = new StringLocalized () {
				ru = "Возьмите колбу с кровью девственницы",
				en = "Take the flask with the blood of a virgin inside"
			}
		},
		new Task () {
			id = TaskID.R16_GET_BAG,
			item_id = ItemID.BAG,
			hide_view_before = true,
			hide_view_on_complete = true,
			required_tasks = new TaskID[] { TaskID.R16_BREAK_WALL_2 },
			text_help = new StringLocalized () {
				ru = "Заберите мешочек с прахом праведника и насыпьте его в колбу",
				en = "Take the bag of a righteous man's ashes and pour it into the flask"
			}
		},
		new Task () {
			id = TaskID.R16_HEAT_VIAL,
			required_item = ItemID.VIAL_MIXED,
			item_id = ItemID.VIAL_GHOST,
			text_task = new StringLocalized () {
				ru = "Воздух над лампой горячий! Можно вскипятить чай!",
				en = " The air above the lamp is hot! You can boil tea on it!"
			},
			text_help = new StringLocalized () {
				ru = "Нагрейте колбу над огнем лампы и вылейте раствор на лампу ",
				en = "Heat the flask over the fire of the lamp and pour the solution onto the lamp"
			}
		},
		new Task () {
			id = TaskID.R16_PUT_LAMP,
			required_item = ItemID.LAMP_GHOST,
			text_task = new StringLocalized () {
				ru = "В этом проекторе не хватает специальной лампы",
				en = "This projector is missing a special lamp"
			},
			text_help = new StringLocalized () {
				ru = "Вставьте лампу в проектор",
				en = "Insert the lamp into the projector"
			}
		},
		new Task () {
			id = TaskID.R16_PROJECTOR_1,
			hide_item_incomplete = true,
			hide_view_on_complete = true,
			text_help = new StringLocalized () {
				ru = "Включите первый проектор",
				en = "Turn on the first projector"
			}
		},
		new Task () {
			id = TaskID.R16_PROJECTOR_2,
			hide_item_incomplete = true,
			hide_view_on_complete = true,
			required_tasks = new TaskID[] { TaskID.R16_PUT_LAMP },
			text_help = new StringLocalized () {
				ru = "Включите второй проектор",
				en = "Turn on the second projector"
			}
		},
		new Task () {
			id = TaskID.R16_GHOST_OUT,
			hide_skin_on_complete = true,
			required_tasks = new TaskID[] { TaskID.R16_PROJECTOR_1, TaskID.R16_PROJECTOR_2 },
			text_result = new StringLocalized () {
				ru = "Морок развеян! Теперь можно искать выход!",
				en = "The wraith is dispelled! Now we can find the exit!"
			}
		},
		new Task () {
			id = TaskID.R16_POWER_VENTIL,
			hide_view_before = true,
			required_tasks = new TaskID[] { TaskID.R16_GHOST_OUT },
			text_help = new StringLocalized () {
				ru = "Установи выключатели в положения, указанных на схеме на стене",
				en = " Set the switches in the positions shown in the scheme on the wall"
			}
		},
		new Task () {
			id = TaskID.R16_STOP_VENTIL,
			required_tasks = new TaskID[] { TaskID.R16_POWER_VENTIL }
		},
		new Task () {
			id = TaskID.R16_GET_KEY,
			item_id = ItemID.KEY,
			required_tasks = new TaskID[] { TaskID.R16_STOP_VENTIL },
			text_task = new StringLocalized () {
				ru = "Там лежит ключ! Но чтобы его забрать, нужно выключить вентилятор!",
				en = "There is a key in there! But you need to turn off the fan first!"
			},
			text_help = new StringLocalized () {
				ru = "Заберите ключ из шахты вентилятора",
				en = "Take the key out of the fan's shaft"
			}
		},
		new Task () {
			id = TaskID.R16_OPEN_DOOR,
			hide_view_before = true,
			required_item = ItemID.KEY,
			required_tasks = new TaskID[] { TaskID.R16_GHOST_OUT },
			text_task = new StringLocalized () {
				ru = "Дверь закрыта на ключ.",
				en = "The door is locked."
			},
			text_help = new StringLocalized () {
				ru = "Откройте дверь ключом",
				en = "Open the door with the key"
			},
			game_over = true
		},
		
		//--- phased boxes ---
		new Task () {
			id        = TaskID.R17_FACE1_PUZZLE,
			text_task = new StringLocalized () {
				ru = "Надо открыть подряд 3 одинаковые картинки",
				en = "You need to open the same three pictures in a row"
			}
		},
		new Task () {
			id = TaskID.R17_GET_TABLET1,
			item_id = ItemID.TABLET_1,
			required_tasks = new TaskID[] { TaskID.R17_FACE1_PUZZLE },
			text_help = new StringLocalized () {
				ru = "Заберите таблетку из пасти идола",
				en = "Take the tablet from the jaws of the idol"
			}
		},
		new Task () {
			id        = TaskID.R17_FACE2_PUZZLE,
			text_task = new StringLocalized () {
				ru = "Необходимо правильно совместить все 3 диска",
				en = "You have to properly combine all 3 discs"
			}
		},
		new Task () {
			id = TaskID.R17_GET_TABLET2,
			item_id = ItemID.TABLET_2,
			required_tasks = new TaskID[] { TaskID.R17_FACE2_PUZZLE },
			text_help = new StringLocalized () {
				ru = "Заберите таблетку из пасти идола и сложите её с первой",
				en = "Take the tablet from the jaws of the idol and add it to the first"
			}
		},
		new Task () {
			id = TaskID.R17_PUT_TABLET3,
			required_item = ItemID.TABLET_3,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "Каменная рожа выглядит очень голодной. Чем бы её покормить?",
				en = "The stone muzzle looks very hungry. What should we feed it?"
			},
			text_help = new StringLocalized () {
				ru = "Положите таблетку на язык идола",
				en = "Place the tablet on the idol's tongue"
			}
		},
		new Task () {
			id        = TaskID.R17_FACE3_PUZZLE,
			text_task = new StringLocalized () {
				ru = "Переключатели должны быть выставлены в нужное положение",
				en = "The switches must be set in the necessary position"
			},
			text_help = new StringLocalized () {
				ru = "Установите переключатели в соответствии положением зубов идола",
				en = "Set the switches according to the position of the idol's teeth"
			}
		},
		new Task () {
			id = TaskID.R17_TURN_EXIT,
			hide_view_before = true,
			required_tasks = new TaskID[] { TaskID.R17_FACE1_PUZZLE, TaskID.R17_FACE2_PUZZLE, TaskID.R17_FACE3_PUZZLE },
			text_help = new StringLocalized () {
				ru = "Выход там!",
				en = "There's the exit!"
			}
		},
		new Task () {
			id = TaskID.R17_EXIT,
			required_tasks = new TaskID[] { TaskID.R17_TURN_EXIT },
			game_over = true
		},
		//--- Jailer ---
		new Task () {
			id        = TaskID.R18_OPEN_TABLE,
			text_help = new StringLocalized () {
				ru = "Откройте ящик стола",
				en = "Open the drawer"
			}
		},
		new Task () {
			id        = TaskID.R18_OPEN_SHELF,
			text_help = new StringLocalized () {
				ru = "Откройте шкаф",
				en = " Open the cabinet"
			}
		},
		new Task () {
			id          = TaskID.R18_GET_WIRE_RED,
			item_id       = ItemID.WIRE_RED,
			required_tasks = new TaskID[] { TaskID.R18_OPEN_SHELF },
			text_help = new StringLocalized () {
				ru = "Возьмите красный провод",
				en = "Take the red wire"
			}
		},
		new Task () {
			id          = TaskID.R18_GET_WIRE_BLUE,
			item_id       = ItemID.WIRE_BLUE,
			required_tasks = new TaskID[] { TaskID.R18_OPEN_TABLE },
			text_help = new StringLocalized () {
				ru = "Возьмите синий провод",
				en = "Take the blue wire"
			}
		},
		new Task () {
			id        = TaskID.R18_GET_KEY,
			item_id     = ItemID.KEY2,
			text_help = new StringLocalized () {
				ru = "Возьмите ключ",
				en = "Take the key"
			}
		},
		new Task () {
			id        = TaskID.R18_OPEN_POWER_SHIELD,
			required_item = ItemID.KEY2,
			text_task = new StringLocalized () {
				ru = "Электрический щит закрыт на ключ.",
				en = "The switch box is locked"
			},
			text_help = new StringLocalized () {
				ru = "Возьмите ключ и откройте электрический щиток",
				en = "Take the key and open the switch box"
			}
		},
		new Task () {
			id          = TaskID.R18_PUT_WIRE_RED,
			required_item = ItemID.WIRE_RED,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R18_OPEN_POWER_SHIELD },
			text_task = new StringLocalized () {
				ru = "Похоже, что тут не хватает проводов",
				en = "It seems that some wires are missing"
			},
			text_help = new StringLocalized () {
				ru = "Подсоедините красный провод",
				en = "Insert the red wire"
			}
		},
		new Task () {
			id          = TaskID.R18_PUT_WIRE_BLUE,
			required_item = ItemID.WIRE_BLUE,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R18_OPEN_POWER_SHIELD },
			text_task = new StringLocalized () {
				ru = "Похоже, что тут не хватает проводов",
				en = "It seems that some wires are missing"
			},
			text_help = new StringLocalized () {
				ru = "Вставьте синий провод",
				en = "Insert the blue wire"
			}
		},
		new Task () {
			id        = TaskID.R18_POWER_ON,
			hide_view_on_complete = true,
			required_tasks = new TaskID[] { TaskID.R18_PUT_WIRE_RED, TaskID.R18_PUT_WIRE_BLUE },
			text_task = new StringLocalized () {
				ru = "Не включается. Возможно какие-то проблемы с электричеством",
				en = "It hasn't turned on. Perhaps there are some sort of electrical problems"
			},
			text_help = new StringLocalized () {
				ru = "Включите электропитание",
				en = "Turn on the power"
			}
		},
		new Task () {
			id          = TaskID.R18_PROPELLER_1_START,
			required_tasks = new TaskID[] { TaskID.R18_POWER_ON }
		},
		new Task () {
			id          = TaskID.R18_PROPELLER_2_START,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R18_POWER_ON }
		},
		new Task () {
			id          = TaskID.R18_FACE1_ON,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R18_POWER_ON },
			text_task = new StringLocalized () {
				ru = "Электричество выключено",
				en = "The power is off"
			}
		},
		new Task () {
			id          = TaskID.R18_FACE1_PUZZLE,
			required_tasks = new TaskID[] { TaskID.R18_FACE1_ON },
			text_task = new StringLocalized () {
				ru = "Нажимая на кнопки можно чертить узоры. Но вот какие они должны быть?",
				en = "Press the buttons to draw the patterns. But what should they look like?"
			},
			text_help = new StringLocalized () {
				ru = "Нажимая на красные кнопки начертите узор в соответствии со схемой на стене",
				en = "Press the red buttons to draw the pattern according to the diagram on the wall"
			}
		},
		new Task () {
			id          = TaskID.R18_FACE2_ON,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R18_POWER_ON },
			text_task = new StringLocalized () {
				ru = "Электричество выключено",
				en = "The power is off"
			}
		},
		new Task () {
			id          = TaskID.R18_FACE2_PUZZLE,
			required_tasks = new TaskID[] { TaskID.R18_FACE2_ON },
			text_task = new StringLocalized () {
				ru = "Нажимая на кнопки можно чертить узоры. Но вот какие они должны быть?",
				en = "Press the buttons to draw the patterns. But what should they look like?"
			},
			text_help = new StringLocalized () {
				ru = "Нажимая на красные кнопки начертите узор в соответствии со схемой на стене",
				en = "Press the red buttons to draw the pattern according to the diagram on the wall"
			}
		},
		new Task () {
			id          = TaskID.R18_FACE3_ON,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R18_POWER_ON },
			text_task = new StringLocalized () {
				ru = "Электричество выключено",
				en = "The power is off"
			}
		},
		new Task () {
			id          = TaskID.R18_FACE3_PUZZLE,
			required_tasks = new TaskID[] { TaskID.R18_FACE3_ON },
			text_task = new StringLocalized () {
				ru = "Нажимая на кнопки можно чертить узоры. Но вот какие они должны быть?",
				en = "Press the buttons to draw the patterns. But what should they look like?"
			},
			text_help = new StringLocalized () {
				ru = "Нажимая на красные кнопки начертите узор в соответствии со схемой на стене",
				en = "Press the red buttons to draw the pattern according to the diagram on the wall"
			}
		},
		new Task () {
			id          = TaskID.R18_FACE4_ON,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R18_POWER_ON },
			text_task = new StringLocalized () {
				ru = "Электричество выключено",
				en = "The power is off"
			}
		},
		new Task () {
			id          = TaskID.R18_FACE4_PUZZLE,
			required_tasks = new TaskID[] { TaskID.R18_FACE4_ON },
			text_task = new StringLocalized () {
				ru = "Нажимая на кнопки можно чертить узоры. Но вот какие они должны быть?",
				en = "Press the buttons to draw the patterns. But what should they look like?"
			},
			text_help = new StringLocalized () {
				ru = "Нажимая на красные кнопки начертите узор в соответствии со схемой на стене",
				en = "Press the red buttons to draw the pattern according to the diagram on the wall"
			}
		},
		new Task () {
			id        = TaskID.R18_CODE,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] {
				TaskID.R18_FACE1_PUZZLE, TaskID.R18_FACE2_PUZZLE,
				TaskID.R18_FACE3_PUZZLE, TaskID.R18_FACE4_PUZZLE
			},
			text_help = new StringLocalized () {
				ru = "Введите код из цифр, которые показали идолы",
				en = "Enter the code from the digits shown by the idols"
			}
		},
		new Task () {
			id        = TaskID.R18_JAIL,
			hide_item_unavailable = true,
			required_tasks = new TaskID[] { TaskID.R18_CODE },
			text_task = new StringLocalized () {
				ru = "Дверь заблокирована. Введите код",
				en = "The door is locked. Enter the code"
			},
			text_help = new StringLocalized () {
				ru = "Откройте дверь капсулы и выпустите пленника",
				en = "Open the door of the capsule and release the captive"
			}
		},
		new Task () {
			id          = TaskID.R18_PROPELLER_2_TURNOFF,
			hide_item_unavailable = true,
			required_tasks = new TaskID[] { TaskID.R18_POWER_ON },
			text_help = new StringLocalized () {
				ru = "Выключите вентилятор",
				en = "Turn off the fan"
			}
		},
		new Task () {
			id          = TaskID.R18_PROPELLER_2_STOP,
			required_tasks = new TaskID[] { TaskID.R18_PROPELLER_2_TURNOFF }
		},
		new Task () {
			id          = TaskID.R18_GET_SCHEME_PIECE1,
			item_id       = ItemID.SCHEME_PIECE1,
			required_tasks = new TaskID[] { TaskID.R18_PROPELLER_2_STOP },
			text_help = new StringLocalized () {
				ru = "Заберите кусок схемы, застрявший между лопастей",
				en = "Take the piece of the scheme stuck between the blades"
			}
		},
		new Task () {
			id          = TaskID.R18_GET_SCHEME_PIECE2,
			item_id       = ItemID.SCHEME_PIECE2,
			text_help = new StringLocalized () {
				ru = "Заберите кусок схемы",
				en = "Take the piece of the scheme"
			}
		},
		new Task () {
			id          = TaskID.R18_PUT_SCHEME_PIECE1,
			hide_item_incomplete = true,
			required_item = ItemID.SCHEME_PIECE1,
			text_task = new StringLocalized () {
				ru = "Схема явно выглядит неполной...",
				en = "The scheme is clearly incomplete..."
			},
			text_help = new StringLocalized () {
				ru = "Приложите к схеме первый найденный кусок",
				en = "Attach the first piece to the scheme you found"
			}
		},
		new Task () {
			id          = TaskID.R18_PUT_SCHEME_PIECE2,
			hide_item_incomplete = true,
			required_item = ItemID.SCHEME_PIECE2,
			text_task = new StringLocalized () {
				ru = "Часть схемы отсутствует",
				en = "Part of the scheme is missing"
			},
			text_help = new StringLocalized () {
				ru = "Приложите к схеме недостающий фрагмент",
				en = "Attach the missing piece to the scheme"
			}
		},
		new Task () {
			id        = TaskID.R18_EXIT,
			hide_item_unavailable = true,
			required_tasks = new TaskID[] { TaskID.R18_JAIL },
			text_task = new StringLocalized () {
				ru = "Сначала необходимо освободить пленника!",
				en = "First you need to free the captive!"
			},
			text_help = new StringLocalized () {
				ru = "Откройте дверь",
				en = "Open the door"
			},
			game_over = true
		},
		
		//--- Beginning ---
		new Task () {
			id = TaskID.RA_GET_KEY,
			item_id = ItemID.KEY3,
			text_task = new StringLocalized () {
				ru = "Подойдите к столу и заберите ключ ",
				en = "Approach the table and pick up the key"
			}
		},
		new Task () {
			id = TaskID.RA_SEE_MESSAGE,
			text_task = new StringLocalized () {
				ru = "Достаньте из конверта письмо и запомните цифры",
				en = "Take the letter out of the envelope and remember the digits"
			}
		},
		new Task () {
			id = TaskID.RA_PUT_KEY,
			required_item = ItemID.KEY3,
			text_task = new StringLocalized () {
				ru = "Вставьте ключ в замок и откройте ящик",
				en = "Insert the key into the lock on the box and open it"
			}
		},
		new Task () {
			id = TaskID.RA_CODE,
			text_task = new StringLocalized () {
				ru = "На кодовом замке напротив белых отметок установите цифры из письма",
				en = "Set the digits from the letter on the combination lock opposite the white marks"
			},
			required_tasks = new TaskID[] { TaskID.RA_PUT_KEY, TaskID.RA_SEE_MESSAGE }
		},
		new Task () {
			id = TaskID.RA_OPEN_BOX,
			required_tasks = new TaskID[] { TaskID.RA_CODE },
			game_over = true
		},
		
		//--- Entry ---
		new Task () {
			id = TaskID.RB_LOOK_CODE,
			text_task = new StringLocalized () {
				ru = "Смотрите, слева какой-то указатель. Наверняка он нам укажет нужный код!",
				en = "This is ancient pointer. It should be shows required code for us!"
			}
		},
		new Task () {
			id = TaskID.RB_OPEN_POWER,
			text_task = new StringLocalized () {
				ru = "Смотрите, справа стоит электрический щит! Надо заглянуть в него!",
				en = "Look, there is a switch box on the right! We must look inside it!"
			}
		},
		new Task () {
			id = TaskID.RB_POWER_ON,
			required_tasks = new TaskID[] { TaskID.RB_OPEN_POWER },
			text_task = new StringLocalized () {
				ru = "Наверняка этот рубильник включает кодовый замок! Переключи его!",
				en = "This switch probably activates the combination lock! Flip it!"
			}
		},
		new Task () {
			id = TaskID.RB_CODE,
			required_tasks = new TaskID[] { TaskID.RB_POWER_ON, TaskID.RB_LOOK_CODE },
			text_task = new StringLocalized () {
				ru = "Если включить кодовый замок и ввести верный код, то ворота откроются",
				en = "If you enter the correct code on the combination lock, the gate will open"
			},
			game_over = true
		},

		//--- Bridge ---
		new Task () {
			id = TaskID.RC_OPEN_BARN1,
			text_task = new StringLocalized () {
				ru = "Смотрите, слева стоит сарай. Наверняка там есть что-то важное...",
				en = "There is a tent on the left. There is probably something important inside..."
			}
		},
		new Task () {
			id = TaskID.RC_OPEN_BARN2,
			text_task = new StringLocalized () {
				ru = "Справа тоже стоит будка! Видимо, там находятся нужные выключатели!",
				en = "There is also a shack on the right! Obviously the switches we need are inside!"
			}
		},
		new Task () {
			id = TaskID.RC_WIRES,
			required_tasks = new TaskID[] { TaskID.RC_OPEN_BARN2 },
			text_task = new StringLocalized () {
				ru = "Выставите переключатели в соответствии со схемой из первого сарая",
				en = "Set the switches according to the switch layout from the first tent"
			}
		},
		new Task () {
			id = TaskID.RC_POWER,
			required_tasks = new TaskID[] { TaskID.RC_WIRES },
			text_task = new StringLocalized () {
				ru = "Дерните рубильник, чтобы отключить питание генераторов ",
				en = "Flip the switch to shut off the power of the generators"
			}
		},
		new Task () {
			id = TaskID.RC_EXIT,
			hide_view_before = true,
			required_tasks = new TaskID[] { TaskID.RC_POWER },
			text_task = new StringLocalized () {
				ru = "Теперь можно идти!",
				en = "Now you can go!"
			},
			game_over = true
		},
		
		//--- Entrance ---
		new Task () {
			id       = TaskID.R19_OPEN_TABLE,
			text_task = new StringLocalized () {
				ru = "В ящике стола наверняка есть что-нибудь полезное",
				en = "There is certainly something that will come in handy in the drawer"
			},
			text_help = new StringLocalized () {
				ru = "Откройте ящик стола",
				en = "Open the drawer"
			}
		},
		new Task () {
			id       = TaskID.R19_GET_HANDLE,
			item_id    = ItemID.HANDLE_DEVICE,
			required_tasks = new TaskID[] { TaskID.R19_OPEN_TABLE },
			text_task = new StringLocalized () {
				ru = "Это что за колёсико? Может быть пригодится?",
				en = "What is with this wheel? Maybe it could come in handy?"
			},
			text_help = new StringLocalized () {
				ru = "Заберите рукоятку",
				en = "Take the handle"
			}
		},
		new Task () {
			id       = TaskID.R19_PUT_HANDLE,
			required_item = ItemID.HANDLE_DEVICE,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "На этой панели не хватает настроечной рукоятки",
				en = "This panel is missing a tuning handle"
			},
			text_help = new StringLocalized () {
				ru = "Вставьте сюда найденную рукоятку",
				en = "Insert the handle you found"
			}
		},
		new Task () {
			id       = TaskID.R19_OPEN_SHELF,
			text_task = new StringLocalized () {
				ru = "Дверь не заперта! Интересно, что там внутри?",
				en = "The door is unlocked! I wonder what's inside?"
			},
			text_help = new StringLocalized () {
				ru = "Откройте дверцу шкафа",
				en = "Open the door to the cabinet"
			}
		},
		new Task () {
			id       = TaskID.R19_GET_SWITCHER,
			item_id    = ItemID.SWITCHER,
			required_tasks = new TaskID[] { TaskID.R19_OPEN_SHELF },
			text_task = new StringLocalized () {
				ru = "Опаньки, какая-то деталька. По-моему где-то такой недоставало...",
				en = "It's some sort of mechanical component. My guess is it's going to be needed somewhere..."
			},
			text_help = new StringLocalized () {
				ru = "Возьмите запасной тумблер",
				en = "Take the spare switch"
			}
		},
		new Task () {
			id       = TaskID.R19_PUT_SWITCHER,
			required_item = ItemID.SWITCHER,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "Здесь не хватает одного тумблера!",
				en = "A switch is missing here!"
			},
			text_help = new StringLocalized () {
				ru = "Вставьте сюда запасной тумблер",
				en = "Insert the spare switch here"
			}
		},
		new Task () {
			id       = TaskID.R19_SET_SWITCHERS,
			required_tasks = new TaskID[] { TaskID.R19_PUT_SWITCHER },
			text_task = new StringLocalized () {
				ru = "Надо включить тумблеры в определенной последовательности",
				en = "We need to flip the switches in the correct sequence"
			},
			text_help = new StringLocalized () {
				ru = "Надо включить тумблеры в последовательности 1-5-3-6-2-4",
				en = "We need to flip the switches in the sequence 1-5-3-6-2-4"
			}
		},
		new Task () {
			id       = TaskID.R19_VOLTMETER_1,
			required_tasks = new TaskID[] { TaskID.R19_PUT_HANDLE },
			text_task = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку в нужное положение",
				en = "Turn the handle to put the arrow in the desired position"
			},
			text_help = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку на цифре 2",
				en = "Turn the handle to move the arrow to the number 2"
			}
		},
		new Task () {
			id       = TaskID.R19_VOLTMETER_2,
			text_task = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку в нужное положение",
				en = "Turn the handle to put the arrow in the desired position"
			},
			text_help = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку на цифре 5",
				en = "Turn the handle to move the arrow to the number 5"
			}
		},
		new Task () {
			id       = TaskID.R19_VOLTMETER_3,
			text_task = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку в нужное положение",
				en = "Turn the handle to put the arrow in the desired position"
			},
			text_help = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку на цифре 3",
				en = "Turn the handle to move the arrow to the number 3"
			}
		},
		new Task () {
			id       = TaskID.R19_VOLTMETER_4,
			text_task = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку в нужное положение",
				en = "Turn the handle to put the arrow in the desired position"
			},
			text_help = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку на цифре 4",
				en = "Turn the handle to move the arrow to the number 4"
			}
		},
		new Task () {
			id       = TaskID.R19_VOLTMETER_5,
			text_task = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку в нужное положение",
				en = "Turn the handle to put the arrow in the desired position"
			},
			text_help = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку на цифре 1",
				en = "Turn the handle to move the arrow to the number 1"
			}
		},
		new Task () {
			id       = TaskID.R19_VOLTMETER_6,
			text_task = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку в нужное положение",
				en = "Turn the handle to put the arrow in the desired position"
			},
			text_help = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку на цифре 5",
				en = "Turn the handle to move the arrow to the number 5"
			}
		},
		new Task () {
			id       = TaskID.R19_UNLOCK_SHELF,
			required_tasks = new TaskID[] {
				TaskID.R19_VOLTMETER_1, TaskID.R19_VOLTMETER_2, TaskID.R19_VOLTMETER_3,
				TaskID.R19_VOLTMETER_4, TaskID.R19_VOLTMETER_5, TaskID.R19_VOLTMETER_6
			}
		},
		new Task () {
			id       = TaskID.R19_OPEN_DOOR_4,
			hide_view_before = true,
			text_task = new StringLocalized () {
				ru = "Откройте дверь",
				en = "Open the door"
			}
		},
		new Task () {
			id       = TaskID.R19_CODE_2,
			required_tasks = new TaskID[] { TaskID.R19_UNLOCK_SHELF },
			hide_view_on_complete = true,
			text_task = new StringLocalized () {
				ru = "Включите электричество и введите код разблокировки",
				en = "Turn on the power and enter the unlock code"
			},
			text_help = new StringLocalized () {
				ru = "Включите электричество и введите цифры с дверцы правого шкафа",
				en = "Turn on the power and enter the numbers off the door of the right cabinet"
			}
		},
		new Task () {
			id       = TaskID.R19_OPEN_DOOR_1,
			required_tasks = new TaskID[] { TaskID.R19_CODE_2 },
			hide_view_before = true,
			text_task = new StringLocalized () {
				ru = "Откройте дверь",
				en = "Open the door"
			}
		},
		new Task () {
			id       = TaskID.R19_GET_KEY,
			item_id    = ItemID.KEY2,
			required_tasks = new TaskID[] { TaskID.R19_OPEN_DOOR_1 },
			text_task = new StringLocalized () {
				ru = "Кхм... Неудобное место для хранения ключей...",
				en = "Hmm... An inconvenient place to keep keys..."
			},
			text_help = new StringLocalized () {
				ru = "Заберите ключ",
				en = "Take the key"
			}
		},
		new Task () {
			id       = TaskID.R19_PUT_KEY,
			required_item = ItemID.KEY2,
			text_task = new StringLocalized () {
				ru = "Дверь заперта на ключ. Наверняка внутри то, что нам надо!",
				en = "The door is locked. There is probably something we need inside!"
			},
			text_help = new StringLocalized () {
				ru = "Откройте дверь найденным ключом",
				en = "Open the door with the key you found"
			}
		},
		new Task () {
			id       = TaskID.R19_GET_SUIT,
			item_id    = ItemID.CHEM_SUIT,
			required_tasks = new TaskID[] { TaskID.R19_PUT_KEY },
			text_task = new StringLocalized () {
				ru = "А вот и подходящий костюмчик!",
				en = "And here is the perfect suit!"
			},
			text_help = new StringLocalized () {
				ru = "Заберите костюм химзащиты",
				en = "Take the chemical protection suit"
			}
		},
		new Task () {
			id       = TaskID.R19_ROT_WHEEL,
			required_tasks = new TaskID[] { TaskID.R19_PUT_KEY },
			text_task = new StringLocalized () {
				ru = "Дверь можно открыть только находясь в химзащите!",
				en = "The door can only be opened while in a chemical protection suit!"
			},
			text_help = new StringLocalized () {
				ru = "Крутите колесо, пока дверь не откроется",
				en = "Turn the wheel until the door opens"
			},
			game_over = true
		},
		
		//--- Ante-Chamber ---
		new Task () {
			id       = TaskID.R20_CLOSE_DOOR,
			text_task = new StringLocalized () {
				ru = "Надо закрыть дверь, чтобы перейти в следующее помещение",
				en = "You must close the door to advance to the next room"
			},
			text_help = new StringLocalized () {
				ru = "Крутите колесо, пока дверь не закроется",
				en = "Turn the wheel until the door closes"
			}
		},
		new Task () {
			id       = TaskID.R20_GET_HANDLE,
			item_id    = ItemID.SWITCHER_HANDLE,
			text_task = new StringLocalized () {
				ru = "В ведре что-то есть! Может нам это надо?",
				en = "There is something in the bucket! Are we going to need it?"
			},
			text_help = new StringLocalized () {
				ru = "Возьмите из ведра потерянную рукоятку",
				en = "Take the handle lost from the bucket"
			}
		},
		new Task () {
			id       = TaskID.R20_PUT_HANDLE,
			required_item = ItemID.SWITCHER_HANDLE,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "Тут нет рукоятки! Куда она могла подеваться?",
				en = "The handle is missing! Where could it have gone?"
			},
			text_help = new StringLocalized () {
				ru = "Вставьте найденную рукоятку",
				en = "Insert the handle you found"
			}
		},
		new Task () {
			id       = TaskID.R20_PROPELLER_OFF_1,
			required_tasks = new TaskID[] { TaskID.R20_PUT_HANDLE },
			text_task = new StringLocalized () {
				ru = "Этот рубильник явно что-то выключает",
				en = "This handle clearly deactivates something"
			},
			text_help = new StringLocalized () {
				ru = "Дёрните рукоятку, чтобы выключить вентилятор",
				en = "Turn the handle to turn off the fan"
			}
		},
		new Task () {
			id       = TaskID.R20_PROPELLER_STOP_1,
			required_tasks = new TaskID[] { TaskID.R20_PROPELLER_OFF_1 }
		},
		new Task () {
			id       = TaskID.R20_PROPELLER_OFF_2,
			text_task = new StringLocalized () {
				ru = "Этот рубильник явно что-то выключает",
				en = "This handle clearly deactivates something"
			},
			text_help = new StringLocalized () {
				ru = "Дёрните рукоятку, чтобы выключить вентилятор",
				en = "Turn the handle to turn off the fan"
			}
		},
		new Task () {
			id       = TaskID.R20_PROPELLER_STOP_2,
			required_tasks = new TaskID[] { TaskID.R20_PROPELLER_OFF_2 }
		},
		new Task () {
			id       = TaskID.R20_GET_CARD,
			item_id    = ItemID.CARD,
			text_task = new StringLocalized () {
				ru = "На трубе что-то виднеется!",
				en = "Something is visible on the tube!"
			},
			text_help = new StringLocalized () {
				ru = "Заберите карточку с трубы",
				en = "Take the card from the tube"
			}
		},
		new Task () {
			id       = TaskID.R20_COLUMN_1,
			text_task = new StringLocalized () {
				ru = "Элементы колонны можно поворачивать!",
				en = "The elements of the column can be rotated!"
			},
			text_help = new StringLocalized () {
				ru = "Поверните элементы колонны так, чтобы они совпадали друг с другом",
				en = "Rotate the elements of the column so that they match one another"
			}
		},
		new Task () {
			id       = TaskID.R20_COLUMN_2,
			text_task = new StringLocalized () {
				ru = "Элементы колонны можно поворачивать!",
				en = "The elements of the column can be rotated!"
			},
			text_help = new StringLocalized () {
				ru = "Поверните элементы колонны так, чтобы они совпадали друг с другом",
				en = "Rotate the elements of the column so that they match one another"
			}
		},
		new Task () {
			id       = TaskID.R20_SCREEN_ON,
			required_tasks = new TaskID[] {
				TaskID.R20_COLUMN_1, TaskID.R20_COLUMN_2, TaskID.R20_CLOSE_DOOR,
				TaskID.R20_PROPELLER_STOP_1, TaskID.R20_PROPELLER_STOP_2
			},
			text_result = new StringLocalized () {
				ru = "Входная дверь заблокирована!",
				en = "The entrance is locked!"
			}
		},
		new Task () {
			id       = TaskID.R20_LINES,
			hide_view_on_complete = true,
			required_tasks = new TaskID[] { TaskID.R20_SCREEN_ON },
			text_task = new StringLocalized () {
				ru = "Заблокируйте входную дверь и нажмите кнопки в нужной последовательности",
				en = "Lock the entrance and press the buttons in the correct sequence"
			},
			text_help = new StringLocalized () {
				ru = "Нажмите кнопки в порядке, указанном на дымном экране",
				en = "Press the buttons in the sequence indicated on the smoky screen"
			}
		},
		new Task () {
			id       = TaskID.R20_OPEN_DOOR,
			required_item = ItemID.CARD,
			required_tasks = new TaskID[] { TaskID.R20_LINES },
			hide_view_before = true,
			text_task = new StringLocalized () {
				ru = "Чтобы открыть дверь нужна магнитная карточка!",
				en = "You need a magnetic card to open the door!"
			},
			text_help = new StringLocalized () {
				ru = "Вствьте в замок найденную карточку",
				en = "Insert the card you found into the lock"
			},
			game_over = true
		},
		
		//--- The Best Confederate Capsuul Ceiling ---
		new Task () {
			id       = TaskID.R21_VOLT_1,
			text_task = new StringLocalized () {
				ru = "Вращая рукоятку надо выставить какое-то значение",
				en = "You need to turn the handle to set a certain value"
			},
			text_help = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку на 7",
				en = "Turn the handle to move the arrow to 7"
			}
		},
		new Task () {
			id       = TaskID.R21_VOLT_2,
			text_task = new StringLocalized () {
				ru = "Вращая рукоятку надо выставить какое-то значение",
				en = "You need to turn the handle to set a certain value"
			},
			text_help = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку на 9",
				en = "Turn the handle to move the arrow to 9"
			}
		},
		new Task () {
			id       = TaskID.R21_VOLT_3,
			text_task = new StringLocalized () {
				ru = "Вращая рукоятку надо выставить какое-то значение",
				en = "You need to turn the handle to set a certain value"
			},
			text_help = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку на 2",
				en = "Turn the handle to move the arrow to 2"
			}
		},
		new Task () {
			id       = TaskID.R21_VOLT_4,
			text_task = new StringLocalized () {
				ru = "Вращая рукоятку надо выставить какое-то значение",
				en = "You need to turn the handle to set a certain value"
			},
			text_help = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку на 4",
				en = "Turn the handle to move the arrow to 4"
			}
		},
		new Task () {
			id       = TaskID.R21_VOLT_5,
			text_task = new StringLocalized () {
				ru = "Вращая рукоятку надо выставить какое-то значение",
				en = "You need to turn the handle to set a certain value"
			},
			text_help = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку на 5",
				en = "Turn the handle to move the arrow to 5"
			}
		},
		new Task () {
			id       = TaskID.R21_VOLT_6,
			text_task = new StringLocalized () {
				ru = "Вращая рукоятку надо выставить какое-то значение",
				en = "You need to turn the handle to set a certain value"
			},
			text_help = new StringLocalized () {
				ru = "Вращая рукоятку установите стрелку на 3",
				en = "Turn the handle to move the arrow to 3"
			}
		},
		new Task () {
			id       = TaskID.R21_UNLOCK,
			required_tasks = new TaskID[] {
				TaskID.R21_VOLT_1, TaskID.R21_VOLT_2, TaskID.R21_VOLT_3,
				TaskID.R21_VOLT_4, TaskID.R21_VOLT_5, TaskID.R21_VOLT_6
			}
		},
		new Task () {
			id       = TaskID.R21_CODE_1,
			required_tasks = new TaskID[] { TaskID.R21_UNLOCK },
			text_task = new StringLocalized () {
				ru = "Чтобы выставить нужны код надо двигать ползунки",
				en = "You need to move the sliders to set the correct code"
			},
			text_help = new StringLocalized () {
				ru = "Двигая ползунки выставьте код 792453",
				en = "Move the sliders to set the code 792453"
			}
		},
		new Task () {
			id       = TaskID.R21_PUZZLE_1,
			required_tasks = new TaskID[] { TaskID.R21_CODE_1 },
			text_task = new StringLocalized () {
				ru = "Здесь нужно выставить нужные руны. Знать бы, какие из них нужные...",
				en = "Here you need to set the necessary runes. If only we knew which ones we need..."
			},
			text_help = new StringLocalized () {
				ru = "Установите руны, которые на стене справа подсвечены голубым",
				en = "Set the runes highlighted in blue on the wall to the right"
			}
		},
		new Task () {
			id       = TaskID.R21_PUZZLE_2,
			required_tasks = new TaskID[] { TaskID.R21_CODE_1 },
			text_task = new StringLocalized () {
				ru = "Здесь нужно выставить нужные руны. Знать бы, какие из них нужные...",
				en = "Here you need to set the necessary runes. If only we knew which ones we need..."
			},
			text_help = new StringLocalized () {
				ru = "Установите руны, которые на стене слева подсвечены фиолетовым",
				en = "Set the runes highlighted in purple on the wall to the left"
			}
		},
		new Task () {
			id       = TaskID.R21_COLOR_3,
			required_tasks = new TaskID[] { TaskID.R21_CODE_1 },
			text_task = new StringLocalized () {
				ru = "Двигая рукоятки надо подобрать нужны цвет лампочек",
				en = "You need to move the handle to select the necessary light bulb colors"
			},
			text_help = new StringLocalized () {
				ru = "Двигая рукоятки подберите цвет лампочек, как и на верху капсулы",
				en = "Move the handle to set the same light bulb color that is on top of the capsule"
			}
		},
		new Task () {
			id       = TaskID.R21_COLOR_4,
			required_tasks = new TaskID[] { TaskID.R21_CODE_1 },
			text_task = new StringLocalized () {
				ru = "Двигая рукоятки надо подобрать нужны цвет лампочек",
				en = "You need to move the handle to select the necessary light bulb colors"
			},
			text_help = new StringLocalized () {
				ru = "Двигая рукоятки установите цвет лампочек, как и на верху капсулы",
				en = "Move the handle to set the same light bulb color that is on top of the capsule"
			}
		},
		new Task () {
			id       = TaskID.R21_DOOR_1,
			required_tasks = new TaskID[] { TaskID.R21_PUZZLE_1 },
			text_task = new StringLocalized () {
				ru = "Чтобы открыть дверь, надо разблокировать замок",
				en = "You need to unlock the lock to open the door"
			},
			text_help = new StringLocalized () {
				ru = "Откройте дверь капсулы",
				en = "Open the door to the capsule"
			}
		},
		new Task () {
			id       = TaskID.R21_DOOR_2,
			required_tasks = new TaskID[] { TaskID.R21_PUZZLE_2 },
			text_task = new StringLocalized () {
				ru = "Чтобы открыть дверь, надо разблокировать замок",
				en = "You need to unlock the lock to open the door"
			},
			text_help = new StringLocalized () {
				ru = "Откройте дверь капсулы",
				en = "Open the door to the capsule"
			}
		},
		new Task () {
			id       = TaskID.R21_DOOR_3,
			required_tasks = new TaskID[] { TaskID.R21_COLOR_3 },
			text_task = new StringLocalized () {
				ru = "Чтобы открыть дверь, надо разблокировать замок",
				en = "You need to unlock the lock to open the door"
			},
			text_help = new StringLocalized () {
				ru = "Откройте дверь капсулы",
				en = "Open the door to the capsule"
			}
		},
		new Task () {
			id       = TaskID.R21_DOOR_4,
			required_tasks = new TaskID[] { TaskID.R21_COLOR_4 },
			text_task = new StringLocalized () {
				ru = "Чтобы открыть дверь, надо разблокировать замок",
				en = "You need to unlock the lock to open the door"
			},
			text_help = new StringLocalized () {
				ru = "Откройте дверь капсулы",
				en = "Open the door to the capsule"
			}
		},
		new Task () {
			id       = TaskID.R21_DOOR_BLOCK,
			required_tasks = new TaskID[] {
				TaskID.R21_DOOR_1, TaskID.R21_DOOR_2, TaskID.R21_DOOR_3, TaskID.R21_DOOR_4
			}
		},
		new Task () {
			id       = TaskID.R21_EXIT_PREPARE,
			required_tasks = new TaskID[] { TaskID.R21_DOOR_BLOCK }
		},
		new Task () {
			id       = TaskID.R21_EXIT,
			required_tasks = new TaskID[] { TaskID.R21_DOOR_BLOCK },
			hide_view_before = true,
			game_over = true,
			text_help = new StringLocalized () {
				ru = "Откройте потайную комнату!",
				en = "Open up the secret room!"
			}
		},
		
		//--- Double Cabinet ---
		new Task () {
			id       = TaskID.R22_SHELF3_OPEN,
			text_help = new StringLocalized () {
				ru = "Откройте дверцу",
				en = "Open the door"
			}
		},
		new Task () {
			id       = TaskID.R22_GET_KEY,
			item_id    = ItemID.KEY2,
			required_tasks = new TaskID[] { TaskID.R22_SHELF3_OPEN },
			hide_view_before = true,
			hide_view_on_complete = true,
			text_help = new StringLocalized () {
				ru = "Заберите ключ",
				en = "Take the key"
			}
		},
		new Task () {
			id       = TaskID.R22_SHELF2_OPEN,
			required_item = ItemID.KEY2,
			text_task = new StringLocalized () {
				ru = "Смотрите, внутри рука! Но дверь закрыта...",
				en = "Look, there is a hand inside! But the door is locked..."
			},
			text_help = new StringLocalized () {
				ru = "Откройте дверцу ключом",
				en = "Open the door with the key"
			}
		},
		new Task () {
			id       = TaskID.R22_GET_HAND,
			item_id    = ItemID.HAND,
			required_tasks = new TaskID[] { TaskID.R22_SHELF2_OPEN },
			text_help = new StringLocalized () {
				ru = "Возьмите руку",
				en = "Take the hand"
			}
		},
		new Task () {
			id       = TaskID.R22_DEVICE_OPEN,
			text_help = new StringLocalized () {
				ru = "Откройте дверцу",
				en = "Open the door"
			}
		},
		new Task () {
			id       = TaskID.R22_GET_SKULL,
			item_id    = ItemID.SKULL,
			required_tasks = new TaskID[] { TaskID.R22_DEVICE_OPEN },
			text_help = new StringLocalized () {
				ru = "Заберите череп",
				en = "Take the skull"
			}
		},
		new Task () {
			id       = TaskID.R22_CODE_STOLP,
			text_task = new StringLocalized () {
				ru = "Похоже, что сегменты этого столба вращаются",
				en = "It seems that the segments of this post can rotate"
			},
			text_help = new StringLocalized () {
				ru = "Вращайте сегменты столба, чтобы открыть тайник",
				en = "Rotate the segments of the post to open the cache"
			}
		},
		new Task () {
			id       = TaskID.R22_GET_LEG,
			item_id    = ItemID.LEG,
			required_tasks = new TaskID[] { TaskID.R22_CODE_STOLP },
			text_help = new StringLocalized () {
				ru = "Заберите ногу скелета",
				en = "Take the skeleton's leg"
			}
		},
		new Task () {
			id       = TaskID.R22_SHELF1_OPEN,
			hide_view_on_complete = true,
			text_help = new StringLocalized () {
				ru = "Откройте шкаф",
				en = "Open the cabinet"
			}
		},
		new Task () {
			id       = TaskID.R22_PUT_SKULL,
			required_item = ItemID.SKULL,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R22_SHELF1_OPEN },
			text_help = new StringLocalized () {
				ru = "Приставьте скелету череп",
				en = "Place the skull on the skeleton"
			}
		},
		new Task () {
			id       = TaskID.R22_PUT_HAND,
			required_item = ItemID.HAND,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R22_SHELF1_OPEN },
			text_help = new StringLocalized () {
				ru = "Верните скелету руку",
				en = "Return the hand to the skeleton"
			}
		},
		new Task () {
			id       = TaskID.R22_PUT_LEG,
			required_item = ItemID.LEG,
			hide_item_incomplete = true,
			required_tasks = new TaskID[] { TaskID.R22_SHELF1_OPEN },
			text_help = new StringLocalized () {
				ru = "Приделайте скелету ногу",
				en = "Attach the leg to the skeleton"
			}
		},
		new Task () {
			id       = TaskID.R22_GET_SOUL,
			item_id    = ItemID.SOUL,
			hide_item_unavailable = true,
			required_tasks = new TaskID[] {
				TaskID.R22_PUT_SKULL, TaskID.R22_PUT_HAND, TaskID.R22_PUT_LEG
			},
			text_task = new StringLocalized () {
				ru = "Некоторые части скелета отсутствуют. Надо найти их",
				en = "Some parts of the skeleton are missing. We have to find them"
			},
			text_help = new StringLocalized () {
				ru = "Заберите душу скелета",
				en = "Take the skeleton's soul"
			}
		},
		new Task () {
			id       = TaskID.R22_PUT_SOUL,
			required_item = ItemID.SOUL,
			hide_item_incomplete = true,
			hide_view_on_complete = true,
			text_task = new StringLocalized () {
				ru = "Собери скелет и верни мне мою душу и я помогу тебе выбраться!",
				en = "Assemble my skeleton and return my soul, and I will help you out!"
			},
			text_help = new StringLocalized () {
				ru = "Отдайте душу призраку",
				en = "Give the ghost back his soul"
			}
		},
		new Task () {
			id       = TaskID.R22_CODE_RING_ON,
			required_tasks = new TaskID[] {	TaskID.R22_PUT_SOUL }
		},
		new Task () {
			id       = TaskID.R22_CODE_RING,
			hide_view_before = true,
			required_tasks = new TaskID[] { TaskID.R22_PUT_SOUL },
			text_task = new StringLocalized () {
				ru = "Вращая диски надо выставить какое-то слово. Не из трех букв!",
				en = "You need to turn the disks to display a certain word. A polite word!"
			},
			text_help = new StringLocalized () {
				ru = "Вращая диски выставьте слово MYSTERY по горизонтали",
				en = "Turn the disks to display the word MYSTERY horizontally"
			}
		},
		new Task () {
			id       = TaskID.R22_CODE_LAB,
			text_task = new StringLocalized () {
				ru = "Ну это мы уже умеем - двигать рукоятки и выставлять код!",
				en = "We already know how to do this: move the handle and display the code!"
			},
			text_help = new StringLocalized () {
				ru = "Установите код, который появился в нише с дисками",
				en = "Set the code that appeared in the niche with the disks"
			}
		},
		new Task () {
			id       = TaskID.R22_FAN_STOP,
			required_tasks = new TaskID[] { TaskID.R22_CODE_LAB }
		},
		new Task () {
			id       = TaskID.R22_EXIT,
			required_tasks = new TaskID[] { TaskID.R22_CODE_LAB },
			text_task = new StringLocalized () {
				ru = "Лезть через работающий вентилятор - это безумство!",
				en = "Climbing through a spinning fan is madness!"
			},
			text_help = new StringLocalized () {
				ru = "А вот и выход!",
				en = "Here is the exit!"
			},
			game_over = true
		},
		
		//--- Dungeon of Doom ---
		new Task () {
			id       = TaskID.R23_GET_KEY,
			item_id    = ItemID.KEY2,
			text_help = new StringLocalized () {
				ru = "Снимите ключ с кабеля",
				en = "Take the key down off of the cable"
			}
		},
		new Task () {
			id       = TaskID.R23_OPEN_TABLE,
			text_help = new StringLocalized () {
				ru = "Откройте тумбочку",
				en = "Open the nightstand"
			}
		},
		new Task () {
			id       = TaskID.R23_OPEN_TABLE_EMPTY_1,
			text_help = new StringLocalized () {
				ru = "Проверьте ящик... Ну мало ли...",
				en = "Check the box... Well, you never know..."
			}
		},
		new Task () {
			id       = TaskID.R23_GET_WHEEL,
			item_id    = ItemID.WHEEL,
			required_tasks = new TaskID[] { TaskID.R23_OPEN_TABLE },
			text_help = new StringLocalized () {
				ru = "Заберите колесо",
				en = "Take the wheel"
			}
		},
		new Task () {
			id       = TaskID.R23_PUT_KEY,
			required_item = ItemID.KEY2,
			text_task = new StringLocalized () {
				ru = "Шкаф закрыт на ключ",
				en = "The cabinet is locked."
			},
			text_help = new StringLocalized () {
				ru = "С помощью ключа откройте шкаф",
				en = "Use the key to open the cabinet"
			}
		},
		new Task () {
			id       = TaskID.R23_GET_GADJET,
			item_id    = ItemID.GADJET,
			required_tasks = new TaskID[] { TaskID.R23_PUT_KEY },
			text_help = new StringLocalized () {
				ru = "Заберите приборчик",
				en = "Take the gadget"
			}
		},
		new Task () {
			id       = TaskID.R23_PUT_WHEEL,
			required_item = ItemID.WHEEL,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "Тут не хватает какой-то детали. Кажется такое уже было...",
				en = "It is missing a certain part. It seems there already was one..."
			},
			text_help = new StringLocalized () {
				ru = "Установите колесо на штырь",
				en = "Place the wheel on the axle"
			}
		},
		new Task () {
			id       = TaskID.R23_ROTOR_LAMP,
			required_tasks = new TaskID[] { TaskID.R23_PUT_WHEEL },
			text_task = new StringLocalized () {
				ru = "Если вращать колесо, то лампочка двигается! Фантастика!",
				en = "If you turn the wheel, the bulb moves! Fantastic!"
			},
			text_help = new StringLocalized () {
				ru = "Вращая колесо переместите свет в дальнюю часть коридора",
				en = "Turn the wheel to move the light to the far side of the corridor"
			}
		},
		new Task () {
			id       = TaskID.R23_PUT_GADJET,
			required_item = ItemID.GADJET,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "Наверняка розетка под напряжением и в неё можно что-нибудь включить",
				en = "Of course the socket is electric and it can turn on anything"
			},
			text_help = new StringLocalized () {
				ru = "Вcтавьте в розетку найденный в шкафу прибор и запомните код",
				en = "Insert the gadget into the socket and remember the code"
			}
		},
		new Task () {
			id       = TaskID.R23_CODE,
			text_help = new StringLocalized () {
				ru = "Введите код, который показал экран приборчика",
				en = "Enter the code shown on the gadget's screen"
			}
		},
		new Task () {
			id       = TaskID.R23_GRILL_OUT,
			required_tasks = new TaskID[] { TaskID.R23_CODE },
			text_task = new StringLocalized () {
				ru = "Если бы не стальные прутья, то решетку можно было бы выдавить",
				en = "If it were not for the steel bars, the grid could be forced out"
			}
		},
		new Task () {
			id       = TaskID.R23_EXIT,
			required_tasks = new TaskID[] { TaskID.R23_GRILL_OUT },
			text_task = new StringLocalized () {
				ru = "Если бы не стальные прутья, то решетку можно было бы выдавить",
				en = "If it were not for the steel bars, the grid could be forced out"
			},
			text_help = new StringLocalized () {
				ru = "Выдавите решетку, чтобы выбраться наружу!",
				en = "Press out the grid to get outside!"
			},
			game_over = true
		},
		
		//--- Never Odd or Even ---
		new Task () {
			id       = TaskID.R24_GET_ROD,
			item_id    = ItemID.ROD,
			text_task = new StringLocalized () {
				ru = "Это старая ваза с сухими тонкими прутиками...",
				en = "This is a vase with dry sticks..."
			},
			text_help = new StringLocalized () {
				ru = "Заберите прутик из вазы",
				en = "Take the stick from the vase"
			}
		},
		new Task () {
			id       = TaskID.R24_ROTOR,
			text_task = new StringLocalized () {
				ru = "Если покрутить эту рукоятку, то наверняка что-то произойдет...",
				en = "If you turn this handle, then surely something will happen..."
			},
			text_help = new StringLocalized () {
				ru = "Крутите рукоятку, пока она не заблокируется",
				en = "Turn the handle until it locks"
			}
		},
		new Task () {
			id       = TaskID.R24_GET_KEY,
			required_item = ItemID.ROD,
			item_id    = ItemID.KEY3,
			required_tasks = new TaskID[] { TaskID.R24_ROTOR },
			hide_view_on_complete = true,
			text_task = new StringLocalized () {
				ru = "Решетка очень крепкая, хоть и с крупными ячейками. Не выломать...",
				en = "The grating is very strong, albeit with large cells. It won't break..."
			},
			text_help = new StringLocalized () {
				ru = "С помощью прутика вытащите ключ из-за решетки",
				en = "With the stick, pull out the key from behind the grating"
			}
		},
		new Task () {
			id       = TaskID.R24_USE_KEY,
			required_item = ItemID.KEY3,
			text_task = new StringLocalized () {
				ru = "Этот сундучок не открыть без ключа",
				en = "This trunk will not open without a key"
			},
			text_help = new StringLocalized () {
				ru = "Откройте сундук с помощью ключа",
				en = "Open the trunk with the key"
			}
		},
		new Task () {
			id       = TaskID.R24_GET_PIC,
			item_id    = ItemID.PIC_PIECE,
			required_tasks = new TaskID[] { TaskID.R24_USE_KEY },
			text_help = new StringLocalized () {
				ru = "Заберите фрагмент картины",
				en = "Take the piece of the picture"
			}
		},
		new Task () {
			id       = TaskID.R24_USE_PIC,
			required_item = ItemID.PIC_PIECE,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "На картине не хватает фрагмента! Наверное поэтому не видно рун!",
				en = "The picture is missing a fragment! That is why the runes are not visible!"
			},
			text_help = new StringLocalized () {
				ru = "Вставьте найденный фрагмент картины",
				en = "Insert the piece of the picture you found"
			}
		},
		new Task () {
			id       = TaskID.R24_GET_CANDLE,
			item_id    = ItemID.CANDLE,
			required_tasks = new TaskID[] { TaskID.R24_CODE_4 },
			hide_view_on_complete = true,
			text_task = new StringLocalized () {
				ru = "Если забрать свечку, то мы не увидим рун!",
				en = "If you pick up the candle, then we will not see the runes!"
			},
			text_help = new StringLocalized () {
				ru = "Заберите свечку",
				en = "Take the candle"
			}
		},
		new Task () {
			id       = TaskID.R24_PUT_CANDLE,
			required_item = ItemID.CANDLE,
			hide_item_incomplete = true,
			text_task = new StringLocalized () {
				ru = "Чтобы появились руны, нужен адский огонь!",
				en = "We need hellish fire for the runes to appear!"
			},
			text_help = new StringLocalized () {
				ru = "Поставьте сюда свечку",
				en = "Set the candle here"
			}
		},
		new Task () {
			id       = TaskID.R24_PUZZLE,
			text_task = new StringLocalized () {
				ru = "Чтобы появились руны, нужно расставить элементы картины по местам!",
				en = "You need to place the elements of the painting in their places!"
			},
			text_help = new StringLocalized () {
				ru = "Расставьте элементы картинки по местам",
				en = "Places the elements of the painting in their places"
			}
		},
		new Task () {
			id       = TaskID.R24_FIRE_BURN,
			hide_item_unavailable = true,
			required_tasks = new TaskID[] {
				TaskID.R24_CODE_1, TaskID.R24_CODE_2, TaskID.R24_CODE_3, TaskID.R24_CODE_4
			}
		},
		new Task () {
			id       = TaskID.R24_CODE_1,
			text_task = new StringLocalized () {
				ru = "С помощью рукояток нам нужно составить какое-то заклинание...",
				en = "We need to use the handles to cast some sort of spell..."
			},
			text_help = new StringLocalized () {
				ru = "Двигая рукоятки установите руны, показанные на картине",
				en = "Move the handles to arrange the runes as shown in the picture"
			}
		},
		new Task () {
			id       = TaskID.R24_CODE_2,
			text_task = new StringLocalized () {
				ru = "С помощью рукояток нам нужно составить какое-то заклинание...",
				en = "We need to use the handles to cast some sort of spell..."
			},
			text_help = new StringLocalized () {
				ru = "Двигая рукоятки установите руны, показанные на картине",
				en = "Move the handles to arrange the runes as shown in the picture"
			}
		},
		new Task () {
			id       = TaskID.R24_CODE_3,
			text_task = new StringLocalized () {
				ru = "С помощью рукояток нам нужно составить какое-то заклинание...",
				en = "We need to use the handles to cast some sort of spell..."
			},
			text_help = new StringLocalized () {
				ru = "Двигая рукоятки установите руны, показанные на картине",
				en = "Move the handles to arrange the runes as shown in the picture"
			}
		},
		new Task () {
			id       = TaskID.R24_CODE_4,
			text_task = new StringLocalized () {
				ru = "С помощью рукояток нам нужно составить какое-то заклинание...",
				en = "We need to use the handles to cast some sort of spell..."
			},
			text_help = new StringLocalized () {
				ru = "Соберите слово из рун, как показано на картине и в книге",
				en = "Put together a word from the runes that are shown in the picture and in the book"
			}
		},
		new Task () {
			id       = TaskID.R24_LIFT_DOWN,
			required_tasks = new TaskID[] { TaskID.R24_FIRE_BURN }
		},
		new Task () {
			id       = TaskID.R24_EXIT,
			required_tasks = new TaskID[] { TaskID.R24_LIFT_DOWN },
			text_task = new StringLocalized () {
				ru = "Двери лифта заблокированы. Видимо сначала надо изгнать призрака...",
				en = "The elevator doors are locked. Clearly, we need to banish the ghost first..."
			},
			text_help = new StringLocalized () {
				ru = "Лифт заработал!",
				en = "The elevator is working!"
			},
			game_over = true
		}
	};
	
	/// <summary>
	/// Localized text that describes the situation. In the table it mostly appears on entries that
	/// gate on an item or a prior step, such as DOOR_OPEN, whose text says a key is needed. It is
	/// null wherever an entry omits it; R4_SCREEN_HANDLE_GET and R8_RING_MOVENEAR set no text at
	/// all. Each value carries a ru and an en variant.
	/// </summary>
	public StringLocalized text_task;
	/// <summary>
	/// Localized text that states an outcome, for example after picking up an item (MAILBOX_GET,
	/// LADDER_GET) or finishing a chain (R16_GHOST_OUT, R15_BRIDGES_ASSEMBLED). Most entries leave
	/// it null, so anything that shows it must handle a missing value.
	/// </summary>
	public StringLocalized text_result;
	/// <summary>
	/// Localized instruction for the step, such as "Open the mailbox". It is the text most entries
	/// set. Some entries, for example R4_DIARY_EMPTY, R8_DOWN and the RA_ and RB_ groups, carry
	/// only text_task and leave this null.
	/// </summary>
	public StringLocalized text_help;
	/// <summary>
	/// Key used by GetTask. The scan returns the first entry whose id matches, so this value must
	/// stay unique across the table for a lookup to reach the intended record. Every required_tasks
	/// element is also one of these ids.
	/// </summary>
	public TaskID id;
	/// <summary>
	/// Item produced by the step, for example ItemID.NEWSPAPER for MAILBOX_GET or ItemID.KEY for
	/// DOOR_GET_KEY. Entries that produce nothing keep the enum's zero value, which ToString still
	/// prints. Nothing in this class reads the field beyond ToString.
	/// </summary>
	public ItemID item_id;
	/// <summary>
	/// Ids of steps that gate this one. An entry may list several, as R7_EXIT lists four and
	/// R10_POWER five, and the same id may appear in the lists of several entries, as R8_POWER
	/// does. When an entry sets no prerequisites the array is null, not empty.
	/// </summary>
	public TaskID[] required_tasks;
	/// <summary>
	/// Item the step consumes or needs in hand, for example ItemID.LADDER for LANTERN or ItemID.KEY
	/// for DOOR_OPEN. Like item_id, it keeps the enum's zero value when an entry does not set it,
	/// and ToString prints it either way.
	/// </summary>
	public ItemID required_item;
	/// <summary>
	/// Flag set on some gated steps such as LANTERN_TOP, R8_GO and R24_GET_CANDLE's neighbours. It
	/// is false by default, and nothing in this class reads it.
	/// </summary>
	public bool hide_view_before;
	/// <summary>
	/// Flag set on many item-gated steps, for example LAKE_FEED, R6_PUT_EYE and R22_PUT_SKULL. It
	/// also appears on some entries with no required_item, such as R8_COLOR_UNHIDE and
	/// R18_FACE1_ON. It is false by default and is not read in this class.
	/// </summary>
	public bool hide_item_incomplete;
	/// <summary>
	/// Set on a handful of entries only: R13_STOP_PROPELLER_2, R18_JAIL, R18_PROPELLER_2_TURNOFF,
	/// R18_EXIT, R22_GET_SOUL and R24_FIRE_BURN. It is false elsewhere and is not read in this
	/// class.
	/// </summary>
	public bool hide_item_unavailable;
	/// <summary>
	/// Set only on R13_COLOR_CODE in the table, which also requires R13_ICES_1. It is false
	/// everywhere else.
	/// </summary>
	public bool hide_skin_before;
	/// <summary>
	/// Set only on R16_GHOST_OUT, whose prerequisites are the two projector steps R16_PROJECTOR_1
	/// and R16_PROJECTOR_2.
	/// </summary>
	public bool hide_skin_on_complete;
	/// <summary>
	/// Set on steps such as LADDER_GET, R7_GET_STAIRS and several R12 and R22 entries.
	/// R12_PUZZLE_PIPES, R16_GET_VIAL and R22_GET_KEY set it together with hide_view_before. It is
	/// false by default.
	/// </summary>
	public bool hide_view_on_complete;
	/// <summary>
	/// Set on R2_WATCHES, R3_CATALOGUE, R4_DIARY and R8_ROTATE.
	/// </summary>
	public bool repeatable;	// the task can be marked as done many times
	/// <summary>
	/// Each room group in the table has exactly one entry with this flag, and it is usually the end
	/// of that group's prerequisite chain. The ToString output includes it.
	/// </summary>
	public bool game_over;	// last task of a level
	
	/// <summary>
	/// Looks up a step record by id with a linear scan of the step table, so the cost grows with
	/// the table size. The table's order has no effect on the result unless two entries share an
	/// id. The record returned is the shared table instance, not a copy, so writing to its fields
	/// changes what every later lookup sees.
	/// </summary>
	public static Task GetTask (TaskID id) {
		// Walks the table in declaration order. No index or dictionary is built, so each call
		// starts again from the first entry.
		foreach (Task task in tasks) {
			// Returns on the first match. If two entries ever carried the same id, the later one
			// could never be reached through this method.
			if (task.id == id) return task;
		}
		
		// No entry matched. Callers must check for null before reading fields, since dereferencing
		// the result would throw a NullReferenceException.
		return null;
	}
	
	/// <summary>
	/// Maps a quest id to its position in the quest array. The position is what IsAvailableQuest
	/// and the index-based GetQuest use. Example: "quest-16" yields 15 and "quest-end" yields 27.
	/// An id that is absent, or whose slot was blanked by CutQuests, yields -1. A null argument
	/// also yields -1, because every stored id is non-null and string == is false against null.
	/// </summary>
	public static int GetQuestIndex (string quest_id) {
		// Scans the whole current length. CutQuests never shrinks the array, it only nulls slots,
		// so this loop still covers 28 positions after a cut.
		for (int i=0; i<quests.Length; i++) {
			// The null check keeps blanked slots from throwing. A cut quest is treated as missing
			// rather than as an error.
			if (quests[i] != null && quests[i].id == quest_id) return i;
		}
		// Sentinel for not found. IsAvailableQuest relies on the value being negative, through its
		// index < 0 test.
		return -1;
	}
	
	/// <summary>
	/// Bounds-checked access by position. Any n outside 0..Length-1, such as -1 from a failed
	/// GetQuestIndex, returns null instead of throwing. An in-range index can also return null
	/// after CutQuests, because the slot itself holds null; GetQuest(5) after CutQuests(3) is one
	/// such case.
	/// </summary>
	public static RecordQuest GetQuest (int n) {
		// Both ends are checked, so negative sentinels and out-of-range numbers fall through to
		// the null return.
		if (n >= 0 && n < quests.Length) return quests[n];
		// Out-of-range result. The caller cannot tell it apart from a slot blanked by CutQuests.
		return null;
	}
	
	/// <summary>
	/// Looks up a quest record by id text, using the same ordinal, case-sensitive comparison as
	/// GetQuestIndex. It returns the record itself rather than its position, and skips null slots.
	/// </summary>
	public static RecordQuest GetQuest (string id) {
		// Iterates the live array, so quests removed by CutQuests are not found until
		// RestoreQuests puts them back.
		foreach (RecordQuest quest in quests) {
			// The null guard comes first because quest.id would throw on a blanked slot.
			if (quest != null && quest.id == id) return quest;
		}
		// No live entry has this id. The result is null both for unknown ids and for ids whose
		// slot is currently cut.
		return null;
	}
	
	/// <summary>
	/// Position lookup keyed by scene_name instead of id. Every scene_name in the table is
	/// distinct, so at most one index can match. Example: "scene-9" returns 16, because quest-9
	/// sits after quest-16 in the list.
	/// </summary>
	public static int GetQuestIndexByScene (string scene_name) {
		// Same full-length scan as GetQuestIndex. The cost is linear in the 28 slots.
		for (int i=0; i<quests.Length; i++) {
			// Cut slots are skipped, so a scene whose quest was blanked reports -1.
			if (quests[i] != null && quests[i].scene_name == scene_name) return i;
		}
		// Not found, or cut.
		return -1;
	}
	
	/// <summary>
	/// Returns the record that follows the given quest in array order, which is the progression
	/// order rather than numeric order. Example: "quest-13" at index 14 gives quest-16 at index 15.
	/// It returns null for an unknown id, for "quest-end" as the last entry, and when the following
	/// slot has been cut. In that last case it returns the null element itself, so callers must
	/// check the result.
	/// </summary>
	public static RecordQuest GetNextQuest (string id) {
		// The bound Length-1 stops at the second-to-last slot, so i+1 below never goes out of
		// range. The same bound means the last entry is never matched as the source.
		for (int i=0; i<quests.Length-1; i++) {
			// After CutQuests(3), asking for "quest-C" at index 2 returns quests[3], which is null
			// at that point.
			if (quests[i] != null && quests[i].id == id) return quests[i+1];
		}
		// Reached for the last entry, for unknown ids and for ids in cut slots.
		return null;
	}
	
	/// <summary>
	/// Record lookup by scene name, the counterpart of GetQuestIndexByScene. It returns the object
	/// rather than its index, with the same null-slot skipping and ordinal string match.
	/// </summary>
	public static RecordQuest GetQuestByScene (string scene_name) {
		// Walks the live, possibly cut, array in declaration order.
		foreach (RecordQuest quest in quests) {
			// Checks for null before reading scene_name so blanked slots do not throw.
			if (quest != null && quest.scene_name == scene_name) return quest;
		}
		// No live quest uses this scene name.
		return null;
	}
	
	/// <summary>
	/// Decides whether a quest may be played. The rules are tested in order: it has stars already;
	/// it is at index 0; or the quest just before it in the array has stars. Example: "quest-16" is
	/// at index 15, so it opens once ACCOUNT.GetStars("quest-13") &gt; 0 for index 14. Only the
	/// immediate predecessor is consulted, so earlier gaps in completion do not block a quest.
	/// </summary>
	public static bool IsAvailableQuest (string quest_id) {
		// if the quest is done...
		if (ACCOUNT.GetStars(quest_id) > 0) return true;
		
		// find quest index
		int index = GetQuestIndex(quest_id);
		// Unknown or cut ids stop here. The check must come before GetQuest(index - 1), since -1 -
		// 1 would only produce another null lookup and hide the reason. Note that an id with stars
		// already returned true above, even if its slot is currently cut.
		if (index < 0) return false;
		// Index 0 has no predecessor. Without this line, GetQuest(-1) would return null and the
		// first quest would never open.
		if (index == 0) return true;  // if first quest...
		
		// if prevoius quest is done...
		RecordQuest prev_quest = GetQuest(index - 1);
		// prev_quest can be null when the preceding slot was cut. The guard turns that case into
		// false rather than a NullReferenceException.
		if (prev_quest != null && ACCOUNT.GetStars(prev_quest.id) > 0) return true;
		
		// Neither this quest nor its predecessor has a positive star count, and it is not the
		// first entry.
		return false;
	}
	
	/// <summary>
	/// Returns the array's length, not the number of live quests. After CutQuests(3) it still
	/// reports 28, while slots 3 to 27 hold null, so loops driven by this count must handle null
	/// entries.
	/// </summary>
	public static int GetQuestCount () {
		// The length of a C# array is fixed at creation, and CutQuests only writes nulls, so this
		// value does not change at run time.
		return quests.Length;
	}
	
	/// <summary>
	/// Count of step records in the table. Nothing here adds or removes entries, so the value is
	/// constant for the process.
	/// </summary>
	public static int GetTaskCount () {
		// Same array that GetTask scans and GetTaskList returns.
		return tasks.Length;
	}
	
	/// <summary>
	/// Sums the ingame money award over every live quest. With the full list the total is 279:
	/// three entries at 3 give 9, eighteen at 10 give 180, two at 15 give 30, three at 20 give 60,
	/// and quest-24 and quest-end add 0. After CutQuests(3), only quest-A to quest-C remain, and
	/// the result is 9.
	/// </summary>
	public static int GetMaxAward () {
		// The accumulator starts at 0, so an array whose slots are all null, or whose awards are
		// all missing, yields 0.
		int res = 0;
		
		// Reads the live array, so the total follows CutQuests and RestoreQuests.
		foreach(RecordQuest quest in quests) {
			// Each link in the chain is guarded, so a quest without award or money data
			// contributes nothing instead of throwing. Every entry in the shown table sets both.
			if (quest != null && quest.award != null && quest.award.money != null) 
				res += quest.award.money.ingame;
		}
		
		// The sum uses plain int addition. With awards this small it stays far from the int range.
		return res;
	}
	
	/// <summary>
	/// Returns the highest array index whose quest has a positive star count. Gaps are not checked:
	/// stars on indices 0, 1 and 3 yield 3. When no quest has stars it returns 0, the same value as
	/// when only the first quest is done, so callers cannot tell those two cases apart from the
	/// result alone.
	/// </summary>
	public static int GetLastOpenQuestIndex () {
		// The starting value of 0 is what the method returns when no quest has stars.
		int max_index = 0;
		// Scans the whole array rather than stopping at the first quest without stars, so a later
		// completed quest still raises the result past earlier gaps.
		for (int i=0; i<quests.Length; i++) {
			// Later indices overwrite earlier ones, so the final value is the last match in array
			// order. Cut slots are skipped and cannot count as open.
			if (quests[i] != null && ACCOUNT.GetStars(quests[i].id) > 0) max_index = i;
		}
		// The result is always in range for the current array, so it can be passed straight to
		// GetQuest(int). That call may still return null if the slot has been cut since.
		return max_index;
	}
	
	/// <summary>
	/// Truncates the playable list to its first len entries by nulling the rest in place. The array
	/// object and its length stay the same. Example: CutQuests(3) keeps quest-A, quest-B and
	/// quest-C and nulls indices 3 to 27. A len of 28 or more changes nothing, but the first call
	/// still takes the snapshot. The method mutates static state that every quest lookup in this
	/// class reads.
	/// </summary>
	public static void CutQuests (int len) {
		// The snapshot is taken only on the first call. Without this guard, a second cut would
		// save an already-truncated array, and RestoreQuests could no longer bring the full list
		// back.
		if (questsStored == null) {
			// A fresh array of the same length holds the references, so nulling slots in quests
			// below does not touch the saved copy.
			questsStored = new RecordQuest[quests.Length];
			// Array.CopyTo copies element references starting at index 0. The RecordQuest objects
			// themselves are shared between both arrays.
			quests.CopyTo (questsStored, 0);
		}
		
		// Skipped when len already covers the whole array, leaving every slot intact.
		if (len < quests.Length) {
			// Each slot from len to the end becomes null. That is why the lookups above test
			// entries for null before reading id, scene_name or award.
			for (int i=len; i<quests.Length; i++) quests[i] = null;
		}
	}
	
	/// <summary>
	/// Undoes every CutQuests call at once by copying the first-call snapshot back over the live
	/// array. Before any cut the snapshot is null and the call does nothing. The snapshot is kept
	/// afterward, so a later CutQuests will not retake it.
	/// </summary>
	public static void RestoreQuests () {
		// Overwrites all 28 slots, including those that were never cut. The refilled array is the
		// same object, so references previously handed out by GetQuestList see the restored
		// entries.
		if (questsStored != null) questsStored.CopyTo (quests, 0);
	}
	
	/// <summary>
	/// Hands out the live quest array itself, not a copy. Callers see slots blanked by CutQuests,
	/// and any element they write changes what every lookup in this class returns.
	/// </summary>
	public static RecordQuest[] GetQuestList () {
		// Same instance that CutQuests and RestoreQuests modify in place.
		return quests;
	}
	
	/// <summary>
	/// Returns the step table array directly. Writes by a caller to its elements, or to the
	/// records' fields, are visible to GetTask.
	/// </summary>
	public static Task[] GetTaskList () {
		// Same array scanned by GetTask and measured by GetTaskCount.
		return tasks;
	}

	/// <summary>
	/// Builds a short debug line from the id, the produced and required items, and the game_over
	/// flag. Text fields and the prerequisite list are left out. Enum values print as their names
	/// and the bool prints as True or False. Example: R9_LEAF_BURN gives "[ id=R9_LEAF_BURN,
	/// item_id=LEAF_BURNED, required_item=LEAF_MAPLE, game_over=False]".
	/// </summary>
	public override string ToString () {
		// Plain concatenation, so the item fields appear even when an entry left them at the
		// enum's zero value.
		return 
			"[ id=" + id + ", item_id=" + item_id + ", required_item=" + required_item + 
			", game_over=" + game_over + "]"
		;
	}
}
