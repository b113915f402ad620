/*
 * Stores every player-facing string in English, Russian and Spanish. Fifteen numbered dialogues
 * are held as instance arrays that Start builds, and menu, map, mission and prompt labels are held
 * as static three-slot arrays. The static arrays exist as soon as the class is first used and need
 * no instance or scene object. The dialogue arrays hold nothing built here until Start has run on
 * an enabled component, and then each is replaced by a freshly allocated, fully filled array.
 * Within one talk the three language arrays share a length, so a single index picks the matching
 * line in each language. No method here selects a language or displays anything.
 */
using UnityEngine;

/// <summary>
/// Unity calls Start once per instance, before that instance's first Update, and only once the
/// component and its GameObject are active. A disabled copy never fills its talk arrays, and each
/// copy builds its own.
/// </summary>
public class TalkigsScript : MonoBehaviour {
	
	/// <summary>
	/// These are public, so Unity serializes them and shows them in the inspector, yet Start
	/// assigns new arrays to all forty-five talk fields. Values typed in the inspector are
	/// therefore thrown away at startup, and the fields should be read only after Start. The Eng,
	/// Rus and Esp fields of one talk number are parallel arrays.
	/// </summary>
	public string[] talk1Eng;
	public string[] talk1Rus;
	public string[] talk1Esp;
	
	/// <summary>
	/// Talks run from 1 to 15 without gaps, each with its own trio of fields rather than one
	/// indexed collection. Adding a talk means three new fields here and a matching
	/// allocate-and-fill block in Start.
	/// </summary>
	public string[] talk2Eng;
	public string[] talk2Rus;
	public string[] talk2Esp;

	public string[] talk3Eng;
	public string[] talk3Rus;
	public string[] talk3Esp;

	public string[] talk4Eng;
	public string[] talk4Rus;
	public string[] talk4Esp;

	public string[] talk5Eng;
	public string[] talk5Rus;
	public string[] talk5Esp;
	
	public string[] talk6Eng;
	public string[] talk6Rus;
	public string[] talk6Esp;

	public string[] talk7Eng;
	public string[] talk7Rus;
	public string[] talk7Esp;

	public string[] talk8Eng;
	public string[] talk8Rus;
	public string[] talk8Esp;

	public string[] talk9Eng;
	public string[] talk9Rus;
	public string[] talk9Esp;

	public string[] talk10Eng;
	public string[] talk10Rus;
	public string[] talk10Esp;

	public string[] talk11Eng;
	public string[] talk11Rus;
	public string[] talk11Esp;

	public string[] talk12Eng;
	public string[] talk12Rus;
	public string[] talk12Esp;

	public string[] talk13Eng;
	public string[] talk13Rus;
	public string[] talk13Esp;

	public string[] talk14Eng;
	public string[] talk14Rus;
	public string[] talk14Esp;

	public string[] talk15Eng;
	public string[] talk15Rus;
	public string[] talk15Esp;

	// static string
	
	public static string[] Mission1String = new string[]{"Find Tony house","Найди дом Тони","Encuentra la casa de Tony"};
	/// <summary>
	/// Every static array below, like Mission1String above, has exactly three entries: index 0
	/// English, 1 Russian, 2 Spanish, the same order as the Eng, Rus and Esp talk fields. Static
	/// initialisers build them once, when the class is first used, and all instances share them
	/// whether or not Start has run. The fields are neither readonly nor const and array elements
	/// stay writable, so a write anywhere changes the text for every reader.
	/// </summary>
	public static string[] Mission2String = new string[]{"Back to Tony's house","Вернуться к дому Тони","Volver a la casa de Tony"};
	public static string[] Mission3String = new string[]{"Find dealer home","Найти дом дилера","Encontrar distribuidor casa"};
	public static string[] Mission4String = new string[]{"Take money","Забрать деньги","Toma el dinero"};
	public static string[] Mission5String = new string[]{"Find the way out","Найти выход","Encontrar la salida"};
	public static string[] Mission6String = new string[]{"Pass briefcase to dealer","Отнести портфель дилеру","Pase al distribuidor maletín"};
	public static string[] Mission7String = new string[]{"Find guy with bat","Найти парня с битой","Encontrar chico con bate"};
	public static string[] Mission8String = new string[]{"Find white car near warehouse","Найти белую машину у склада","Encuentra coche blanco en almacén"};
	public static string[] Mission9String = new string[]{"Find guy with gun","Найти парня с пистолетом","Encuentra tipo con pistola"};
	public static string[] Mission10String = new string[]{"Meeting on the market","Стрелка на рынке","Reunión sobre el mercado"};
	public static string[] Mission11String = new string[]{"Find office for robbery","Найти офис для ограбления","Encuentra la oficina por robo"};
	public static string[] Mission12String = new string[]{"Meeting at parking of supermarket","Стрелка на стоянке у супермаркета","Reunión en aparcamiento supermercado"};
	public static string[] Mission13String = new string[]{"Find police station","Найти полицейский участок","Encontrar estación de policía"};
	public static string[] Mission14String = new string[]{"Find Hugh Johnson","Найти Хью Джонса","Encuentra Hugh Johnson"};
	public static string[] Mission15String = new string[]{"Hiding from police in warehouse","Спрятаться от полиции на складе","Escondiéndose de policía en almacén"};

	public static string[] ReturnString = new string[]{"Return","Назад","Retorno"};
	public static string[] GameMenuString = new string[]{"Game menu","Меню игры","Menú juego"};
	public static string[] PlayGameString = new string[]{"Play game","Играть","Jugar"};
	public static string[] OptionsString = new string[]{"Options","Опции","Opciones"};
	public static string[] ExitGameString = new string[]{"Exit game"," Выйти","Salir"};
	public static string[] MapGameString = new string[]{"Map"," Карта","Mapa"};

	public static string[] GameMenuOptionsString = new string[]{"Game options","Опции игры","Opciones juego"};
	/// <summary>
	/// LanguageString and GameLanguageString hold the same Russian and Spanish text but different
	/// English text, in separate arrays, so editing one does not touch the other.
	/// </summary>
	public static string[] LanguageString = new string[]{"Language","Язык игры","Idioma del juego"};
	public static string[] DeleteGameString = new string[]{"Delete game","Удалить игру","Reiniciar el juego"};

	public static string[] GameLanguageString = new string[]{"Game language","Язык игры","Idioma del juego"};
	/// <summary>
	/// Each language-name array repeats one word in all three slots, so every language is listed
	/// under its own name. Looking up slot 0, 1 or 2 of GameLanguageRusString gives the Russian
	/// word each time, whatever language the rest of the text is in.
	/// </summary>
	public static string[] GameLanguageEngString = new string[]{"english","english","english"};
	public static string[] GameLanguageRusString = new string[]{"русский","русский","русский"};
	public static string[] GameLanguageEspString = new string[]{"español","español","español"};
	
	/// <summary>
	/// These are task texts for specific scenes, longer than the one-line mission titles above.
	/// Office1String and Office2String name two different rooms to take money from.
	/// </summary>
	public static string[] TakeMoneyString = new string[]{"To knockout dealer and his friend, and take his money","Вырубить дилера и его кореша, забрать их деньги","Para noquear distribuidor y su amigo, y tomar su dinero"};
	public static string[] Office1String = new string[]{"Take money in cabinet of boss","Взять деньги в кабинете у босса","Tomar el dinero en el gabinete del jefe"};
	public static string[] Office2String = new string[]{"Take the money in the back room","Взять деньги в дальнем кабинете","Tomar el dinero en la trastienda"};

	/// <summary>
	/// This has the same English and Spanish text as Mission14String but is its own array with
	/// different Russian wording, so editing one leaves the other unchanged.
	/// </summary>
	public static string[] PoliceBuildinfString = new string[]{"Find Hugh Johnson","Найди Хью Джонсона","Encuentra Hugh Johnson"};

	/// <summary>
	/// NoString holds identical text in slots 0 and 2, so the shown word alone cannot tell English
	/// from Spanish; only the slot index can.
	/// </summary>
	public static string[] YesString = new string[]{"yes","да","sí"};
	public static string[] NoString = new string[]{"no","нет","no"};

	/// <summary>
	/// These are place labels, and HasString holds the gas-station label. HospitalString and
	/// PizzaString repeat their English word in the Spanish slot, so those two slots read alike.
	/// </summary>
	public static string[] HospitalString = new string[]{"Hospital","Больница","Hospital"};
	public static string[] PoliceString = new string[]{"Police","Полиция","Policía"};
	public static string[] PizzaString = new string[]{"Pizza","Пицца","Pizza"};
	public static string[] HasString = new string[]{"Gas station","Заправка","Gasolinera"};
	public static string[] YourPositionString = new string[]{"Your position","Ваше место","Tu posición"};
	/// <summary>
	/// This holds only the word for mission, with no number in it.
	/// </summary>
	public static string[] NextMissiionString = new string[]{"Mission","Миссия","Misión"};

	public static string[] DrugDealerString = new string[]{"Drug dealer","Наркодилер","Traficante"};
	public static string[] OfficeString = new string[]{"Office","Офис","Oficina"};
	public static string[] MarketString = new string[]{"Market","Рынок","Mercado"};
	public static string[] SupermarketString = new string[]{"Supermarket","Супермаркет","Supermercado"};
	public static string[] WarehouseString = new string[]{"Warehouse","Склад","Almacén"};
	public static string[] FactoryString = new string[]{"Factory","Завод","Fábrica"};

	/// <summary>
	/// Offer texts tie a service to watching a video. Hospital and gas also have a warning that
	/// sends the player to the map, while pizza has only an offer.
	/// </summary>
	public static string[] HospitalCureAskString = new string[]{"We will cure you, if you watch the video","Мы вылечим вас, если посмотрите видео","Vamos a curar, si usted mira el vídeo"};
	public static string[] HospitalMessage = new string[]{"Health is low, go to hospital (see on map)","Здоровье на нуле, гони в больницу (см на карте)","Salud es baja, vaya al hospital (ver en mapa)"};

	public static string[] PizzaEatAskString = new string[]{"May eat pizza, if you watch the video","Можете съесть пиццу, если посмотрите видео","Puede comer pizza, si ves el video"};

	public static string[] GasStationAskString = new string[]{"We fill the car, if you watch the video","Мы заправим машину, если посмотрите видео","Llenamos el coche, si usted mira el vídeo"};
	public static string[] GasLowMessage = new string[]{"Gasoline empty, drive to gas station (see on map)","Бензин кончается, гони на заправку (см на карте)","Gasolina vacía, conducir gasolinera (ver en mapa)"};

	/// <summary>
	/// This points the player to the corner map as the way back to the menu.
	/// </summary>
	public static string[] ExitMenuMessage = new string[]{"For exit to menu, click on map in corner","Для выхода в меню кликните по карте в углу","Para entrar menú, clic mapa en la esquina"};

	/// <summary>
	/// This is the only static text in the group that is neither a label nor an offer: a warning to
	/// run from a firing helicopter.
	/// </summary>
	public static string[] HelicopterMessage = new string[]{"Helicopter is in the air. Shoot from air. Run!","Вертолет летит в небе. Будет стрелять. Беги!","Helicóptero está en aire. Dispara desde aire. ¡Correr!"};

	
	// Use this for initialization
	void Start () {
		
		
		// ___________  Talk 1  _____________
		
		
		talk1Eng = new string[6];
		
		// Talk 1 has six lines, indices 0 to 5. Each array's length is fixed by its constructor
		// and each index is then filled by hand, so the three lengths must match, and an index
		// left unassigned would stay null. The Rus and Esp arrays are allocated before any text is
		// written.
		talk1Rus = new string[6];
		talk1Esp = new string[6];
		
		talk1Eng[0] = "-Hey, Tony, hundred years have not seen!"; 
		talk1Rus[0] = "-Привет Тони, сто лет не виделись!"; 
		talk1Esp[0] = "-Hola, Tony, cien años no han visto!";
		
		talk1Eng[1] = "-Hey, Carl, my friend, how are you, welcome back!"; 
		talk1Rus[1] = "-Привет, Карл, дружище, как ты, с возвращением!"; 
		talk1Esp[1] = "-Hey, Carl, amigo, ¿cómo está usted, bienvenido de nuevo!";
		
		talk1Eng[2] = "-Tony, I need your help. Where can I get a lot of money?";
		talk1Rus[2] = "-Тони, мне нужна твоя помощь. Где можно быстро достать много денег?";
		talk1Esp[2] = "-Tony, Necesito su ayuda. ¿Dónde puedo obtener una gran cantidad de dinero rápido?";
		
		// The dollar figures in these lines are only text; nothing in this class reads or changes
		// money.
		talk1Eng[3] = "-I help you, old friend. One dealer owes me money, you need get $50k from him";
		talk1Rus[3] = "-Поможем тебе по старой дружбе. Мне задолжал один дилер, тебе нужно зобрать 50 тон баксов.";
		talk1Esp[3] = "-Te Ayuda, viejo amigo. Un comerciante me debe dinero, necesita obtener  $50k de él.";
		
		// With no leading dash, this line continues the speaker of index 3 instead of opening a
		// reply.
		talk1Eng[4] = "Of these, $10k - yours. Here is the address.";
		talk1Rus[4] = "Из них $10 тонн - твои. Вот адресок.";
		talk1Esp[4] = "De estos, $10k - la suya. Aquí está la dirección.";
		
		talk1Eng[5] = "-Thank you Tony, I will not fail!";
		talk1Rus[5] = "-Спасибо Тони, я не подведу!";
		talk1Esp[5] = "-que -gracias a Tony, no voy a fallar!";
		
		// Talk 2
		
		
		talk2Eng = new string[6];
		
		// Talk 2 has six lines; each of indices 0 through 5 is assigned below in all three
		// languages.
		talk2Rus = new string[6];
		talk2Esp = new string[6];
		
		talk2Eng[0] = "-Hi Tony, I've gotten the 50k, take it!"; 
		talk2Rus[0] = "-Привет Тони, я забрал 50 штук, вот они, держи!"; 
		talk2Esp[0] = "-Hola, Tony, he conseguido los 50k, tomar!";
		
		talk2Eng[1] = "-Good Job, Carl, ten is yours, you earned!"; 
		talk2Rus[1] = "-Хорошая работа Карл, десятка твоя, ты заработал!"; 
		talk2Esp[1] = "-buena De empleo, Carl, diez es el suyo, que ganó!";
		
		talk2Eng[2] = "-It was easy, Tony!";
		talk2Rus[2] = "-Это было легко, Тони!";
		talk2Esp[2] = "-Era fácil, de Tony!";
		
		talk2Eng[3] = "-It seems that I can trust you more serious deal";
		talk2Rus[3] = "-Похоже, тебе можно поручить дело посерьезнее.";
		talk2Esp[3] = "-Parece que puedo confiar en ti mucho más grave";
		
		talk2Eng[4] = "-Hold the case, Carl. It must be delivered to this address.";
		talk2Rus[4] = "-Держи кейс, Карл. Его нужно доставить по этому адресу.";
		talk2Esp[4] = "-Mantenga el maletín, Carl. Debe ser entregado a esta dirección.";
		
		talk2Eng[5] = "-It will be done, Tony!";
		talk2Rus[5] = "-Будет сделано, Тони!";
		talk2Esp[5] = "-Así se hará, de Tony!";
		
		
		// Talk 3
		
		talk3Eng = new string[4];
		
		// Talk 3 drops to four lines and is addressed to someone other than Tony, who is mentioned
		// in the third person.
		talk3Rus = new string[4];
		talk3Esp = new string[4];
		
		talk3Eng[0] = "-Hi! I'm from Tony, have a conversation!"; 
		talk3Rus[0] = "-Привет! Я от Тони, есть разговор!"; 
		talk3Esp[0] = "-Estoy vino de Tony, tener una conversación!";
		
		talk3Eng[1] = "-Here Drugs! What pass to Tony?"; 
		talk3Rus[1] = "-Здесь товар! Что нибудь передать для Тони?"; 
		talk3Esp[1] = "-Las drogas -aquí! Lo que pase a Tony?";
		
		talk3Eng[2] = "-Take this briefcase with money";
		talk3Rus[2] = "-Передай вот этот портфель с деньгами";
		talk3Esp[2] = "-Tome este maletín con el dinero";
		
		talk3Eng[3] = "-Ok I'll pass it on";
		talk3Rus[3] = "-Хорошо, я передам";
		talk3Esp[3] = "-Bueno, voy a dar";
		
		// Talk 4
		
		talk4Eng = new string[4];
		
		// Talk 4 has four lines. Index 2 carries on from index 1 without a dash, so one speaker
		// covers indices 1 and 2.
		talk4Rus = new string[4];
		talk4Esp = new string[4];
		
		talk4Eng[0] = "-All right, Tony! Here's the money!"; 
		talk4Rus[0] = "-Все хорошо, Тони! Вот деньги за товар!"; 
		talk4Esp[0] = "-Muy bien, de Tony! Aquí está el dinero!";
		
		talk4Eng[1] = "-Well done, Carl. Earned $5k. One more business for you."; 
		talk4Rus[1] = "-Молодец, Карл. Заработал 5 тысяч! Есть еще дельце."; 
		talk4Esp[1] = "-Bien hecho, Carl. Ganado $ 5k. Un negocio más para usted.";
		
		talk4Eng[2] = "Necessary punish one guy with bat. He not lets us working. Here address.";
		talk4Rus[2] = "Нужно наказать одного парня с битой. Он мешает нам работать. Вот адрес";
		talk4Esp[2] = "Es necesario castigar a un hombre con el bate. Aquí abordar.";
		
		talk4Eng[3] = "-It will be done, Tony!";
		talk4Rus[3] = "-Будет сделано, Тони!";
		talk4Esp[3] = "-Así se hará, de Tony!";
		
		// Talk 5
		
		talk5Eng = new string[4];
		
		// Talk 5 has four lines with the same pattern: the speaker of index 1 continues at index
		// 2.
		talk5Rus = new string[4];
		talk5Esp = new string[4];
		
		talk5Eng[0] = "-All done, Tony! What's next thing?"; 
		talk5Rus[0] = "-Дело, сделано Тони! Какое следующее задание!"; 
		talk5Esp[0] = "-Todo hecho, de Tony! ¿Cuál es la próxima cosa?";
		
		talk5Eng[1] = "-Well done, Carl, earned another $ 5 thousand!"; 
		talk5Rus[1] = "-Молодец, Карл, Заработал еще $5 штук!"; 
		talk5Esp[1] = "-Bien hecho, Carl, ganado otros $ 5 mil!";
		
		talk5Eng[2] = "Need drive one car from storehouse to here. Here address.";
		talk5Rus[2] = "Нужно пригнать сюда тачку. Она стоит возле склада. Вот адрес.";
		talk5Esp[2] = "Necesita para conducir un coche desde el almacén hasta aquí. Aquí la dirección";
		
		talk5Eng[3] = "-I love to drive good cars.";
		talk5Rus[3] = "-Люблю погонять на хороших машинах.";
		talk5Esp[3] = "-Me encanta conducir coches buenos.";
		
		// Talk 6
		
		talk6Eng = new string[6];
		
		// Talk 6 has six lines, but indices 0 to 4 form one exchange ending in a goodbye. Index 5
		// is a separate player line admitting a failure and asking what can be done.
		talk6Rus = new string[6];
		talk6Esp = new string[6];
		
		talk6Eng[0] = "-Car in your yard, Tony! I'm ready for serious business!"; 
		talk6Rus[0] = "-Тачка во дворе, Тони! Я готов для более серьезного дела!"; 
		talk6Esp[0] = "-Coche en el patio, de Tony! Estoy listo para un negocio serio!";
		
		talk6Eng[1] = "-Well, Carl! You need to drive to the cafe and to punish one rogue."; 
		talk6Rus[1] = "-Хорошо, Карл! Нужно сгонять к одному кафе и наказать беспредельщика."; 
		talk6Esp[1] = "-Bueno, Carl! Es necesario para conducir a la cafetería y castigar a un granuja";
		
		talk6Eng[2] = "Here is the address. Be careful, he has a pistol.";
		talk6Rus[2] = "Вот адрес. Ну будь осторожен, он со стволом.";
		talk6Esp[2] = "Aquí está la dirección. Ten cuidado, este tipo tiene la pistola.";
		
		talk6Eng[3] = "Take the baseball bat, Carl.";
		talk6Rus[3] = "Возьми биту с собой, Карл.";
		talk6Esp[3] = "Tome un bate de béisbol, Carl.";
		
		talk6Eng[4] = "-I go punish the rogue! So far, Tony.";
		talk6Rus[4] = "-Пойду мочить урода! Пока, Тони.";
		talk6Esp[4] = "-Voy a ir y castigar el malo! Adiós, Tony.";
		
		talk6Eng[5] = "-I screwed up, Tony! But ready to fix it! What can be done?";
		talk6Rus[5] = "-Я лажанул, Тони! Но готов все исправить! Что можно сделать?";
		talk6Esp[5] = "-Cometí un error, de Tony! ¿Qué se puede hacer?";
		
		// Talk 7
		
		talk7Eng = new string[5];
		
		// Talk 7 has five lines; indices 1 to 3 belong to one speaker, since 2 and 3 have no
		// leading dash.
		talk7Rus = new string[5];
		talk7Esp = new string[5];
		
		talk7Eng[0] = "-I did everything, Tony! Ready for the next one."; 
		talk7Rus[0] = "-Я разобрался, Тони! Готов к следующему поручению."; 
		talk7Esp[0] = "-Hice todo, de Tony! Listo para la siguiente.";
		
		talk7Eng[1] = "-For his work get $ 10 thousand. There is a serious matter."; 
		talk7Rus[1] = "-За работу получи $10 штук. Есть серьезное дело."; 
		talk7Esp[1] = "-Por su trabajo recibe $ 10 mil. Tenemos que hacer una cosa seria.";
		
		talk7Eng[2] = "Our market ganged competitors. You go on meeting with them and resolve all problems.";
		talk7Rus[2] = "На наш рынок наехали конкуренты. Надо сгонять на стрелку и разобраться.";
		talk7Esp[2] = "Nuestro mercado ganged competidores. Debe ir a reunirse con ellos y resolver todos los problemas.";
		
		talk7Eng[3] = "Be ready for a shootout. You will need pistol. Can you do it?";
		talk7Rus[3] = "Будь готов к перестрелке. Тебе понадобится ствол. Сможешь справится?";
		talk7Esp[3] = "Esté listo para un tiroteo. Necesitará una pistola. ¿Puede hacerlo?";
		
		talk7Eng[4] = "-No shootings, life would be boring. Everything will be OK!";
		talk7Rus[4] = "-Без стрелок жизнь была бы скучной. Все будет ОК!";
		talk7Esp[4] = "-Si no hay disparos, la vida sería aburrida. ¡Todo estará bien!";
		
		// Talk 8
		
		talk8Eng = new string[5];
		
		// Talk 8 has five lines. Index 2 is reused word for word as talk 11 index 2, but as
		// separate literals, so changing one does not change the other.
		talk8Rus = new string[5];
		talk8Esp = new string[5];
		
		talk8Eng[0] = "-I killed all at the meeting, Tony!"; 
		talk8Rus[0] = "-Я замочил всех на стрелке, Тони!"; 
		talk8Esp[0] = "-Maté a todos en la reunión, de Tony!";
		
		talk8Eng[1] = "-I already know, Karl! For your work get $15k."; 
		talk8Rus[1] = "-Мне уже доложили, Карл! За работу тебе $15 штук."; 
		talk8Esp[1] = "-Ya sé, Carl! Para los trabajos de obtener $ 15k.";
		
		talk8Eng[2] = "-What now, Tony? Where can I get more money?"; 
		talk8Rus[2] = "-Что теперь, Тони? Где можно срубить еще денег?"; 
		talk8Esp[2] = "-Lo que ahora, Tony? ¿Dónde puedo conseguir más dinero?";
		
		talk8Eng[3] = "-Here is the address. This office, today have a lot of cash, and no one is armed.";
		talk8Rus[3] = "-Вот адрес. Это офис, там сегодня много налички, и никто не вооружен.";
		talk8Esp[3] = "-Aquí está la dirección. Esta oficina, hoy en día tienen una gran cantidad de dinero en efectivo, y nadie está armado.";
		
		talk8Eng[4] = "-I understand Tony, I will try without shooting";
		talk8Rus[4] = "-Я понял, Тони, постораюсь без стрельбы!";
		talk8Esp[4] = "-Entiendo, Tony, voy a tratar sin disparar";
		
		
		// Talk 9
		
		talk9Eng = new string[3];
		
		// Talk 9 has three lines, and index 1 packs the reward and the next task into a single
		// entry.
		talk9Rus = new string[3];
		talk9Esp = new string[3];
		
		talk9Eng[0] = "-I took the money, Tony. It was easy!"; 
		talk9Rus[0] = "-Я забрал  деньги, Тони. Это было легко!"; 
		talk9Esp[0] = "-Tomé el dinero, Tony. ¡Fue fácil!";
		
		talk9Eng[1] = "-Carl, you've earned $ 25 thousand! You need to carry drugs to dealer. Here is the address."; 
		talk9Rus[1] = "-Карл, ты заработал $25 тысяч! Нужно отнести товар дилеру. Вот адрес."; 
		talk9Esp[1] = "-Carl, te has ganado $ 25 de mil! Es necesario para transportar medicamentos a distribuidor. Aquí está la dirección.";
		
		talk9Eng[2] = "-I will do it!";
		talk9Rus[2] = "-Отнесу!";
		talk9Esp[2] = "-¡Lo haré!";
		
		// Talk 10
		
		talk10Eng = new string[2];
		
		// Talk 10 is the shortest at two lines, so the only valid indices are 0 and 1.
		talk10Rus = new string[2];
		talk10Esp = new string[2];
		
		talk10Eng[0] = "-Hello! I'm from Tony, brought the drugs!"; 
		talk10Rus[0] = "-Привет! Я от Тони, принес товар!"; 
		talk10Esp[0] = "-¡Hola! Estoy de Tony, traído las drogas!";
		
		talk10Eng[1] = "-Good luck! I went!"; 
		talk10Rus[1] = "-Удачи! Я пошел!"; 
		talk10Esp[1] = "-¡Buena suerte! ¡Yo fuí!";
		
		// Talk 11
		
		talk11Eng = new string[5];
		
		// Talk 11 has five lines. Indices 2 and 3 follow talk 8's shape of a question followed by
		// an address, and index 2 matches talk 8 exactly in all three languages.
		talk11Rus = new string[5];
		talk11Esp = new string[5];
		
		talk11Eng[0] = "-Drugs delivered! Now what?"; 
		talk11Rus[0] = "-Товар доставил! Что теперь?"; 
		talk11Esp[0] = "-Los fármacos entregados! ¿Ahora que?";
		
		talk11Eng[1] = "-OK, Karl! For your work get $2k."; 
		talk11Rus[1] = "-OK, Карл! За работу тебе $2 тысячи."; 
		talk11Esp[1] = "-OK, Carl! Para los trabajos de obtener $ 2k.";
		
		talk11Eng[2] = "-What now, Tony? Where can I get more money?"; 
		talk11Rus[2] = "-Что теперь, Тони? Где можно срубить еще денег?"; 
		talk11Esp[2] = "-Lo que ahora, Tony? ¿Dónde puedo conseguir más dinero?";
		
		talk11Eng[3] = "-Here is the address. This is another office, you have to rob it.";
		talk11Rus[3] = "-Вот адрес. Это еще один офис, надо его ограбить.";
		talk11Esp[3] = "-Aquí está la dirección. Esta es otra oficina, tienes que robar.";
		
		talk11Eng[4] = "-OK Tony, I will try without shooting";
		talk11Rus[4] = "-OK, Тони, постораюсь без стрельбы!";
		talk11Esp[4] = "-OK, Tony, voy a tratar sin disparar";
		
		// Talk 12
		
		talk12Eng = new string[4];
		
		// Talk 12 has four lines; index 2 continues the speaker of index 1.
		talk12Rus = new string[4];
		talk12Esp = new string[4];
		
		talk12Eng[0] = "-All done, Tony! There was $ 200 thousand in cash!"; 
		talk12Rus[0] = "-Дело, сделано Тони! Там было $200 штук налом!"; 
		talk12Esp[0] = "-Todo hecho, de Tony! Tomé $ 200 mil en efectivo!";
		
		talk12Eng[1] = "-Well done, Carl, yours is $50 thousand!"; 
		talk12Rus[1] = "-Молодец, Карл, твоих $50 косарей!"; 
		talk12Esp[1] = "-Bien hecho, Carl, ganado otros $ 50 mil!";
		
		talk12Eng[2] = "Again need drive one car from another storehouse.";
		talk12Rus[2] = "Нужно пригнать сюда еще тачку. Она стоит возле вот этого склада.";
		talk12Esp[2] = "Una vez más necesario conducir un coche de ese almacén.";
		
		talk12Eng[3] = "-I love to drive good cars.";
		talk12Rus[3] = "-Такие задания мои любимые, Тони!";
		talk12Esp[3] = "-Estos son mi trabajo favorito, de Tony!";
		
		// Talk 13
		
		talk13Eng = new string[6];
		
		// Talk 13 has six lines in the same layout as talk 6: indices 0 to 4 are the exchange and
		// index 5 is the failure line. That line is identical in all three languages to talk 6
		// index 5, stored as separate literals.
		talk13Rus = new string[6];
		talk13Esp = new string[6];
		
		talk13Eng[0] = "-Car in your yard, Tony! Now what?"; 
		talk13Rus[0] = "-Тачка во дворе, Тони! Что теперь?"; 
		talk13Esp[0] = "-Coche en el patio, de Tony! ¿Ahora que?";
		
		talk13Eng[1] = "-Well, Carl! For your work get $ 3k."; 
		talk13Rus[1] = "-Хорошо, Карл! За работу тебе $ 3k."; 
		talk13Esp[1] = "-Bueno, Carl! Para los trabajos de obtener $ 3k.";
		
		talk13Eng[2] = "Here address. Another office, rob it. There much money today!";
		talk13Rus[2] = "Вот адрес. Вот еще один офис для грабежа. Там сегодня куча денег.";
		talk13Esp[2] = "Aquí está la dirección. Otra oficina, robarlo. . Hay mucho dinero hoy!";
		
		talk13Eng[3] = "But there is armed guard.";
		talk13Rus[3] = "Но там есть вооруженная охрана.";
		talk13Esp[3] = "Pero hay un guardia armado.";
		
		talk13Eng[4] = "-It will be done, Tony!";
		talk13Rus[4] = "-Будет сделано, Тони!";
		talk13Esp[4] = "-Así se hará, de Tony!";
		
		talk13Eng[5] = "-I screwed up, Tony! But ready to fix it! What can be done?";
		talk13Rus[5] = "-Я лажанул, Тони! Но готов все исправить! Что можно сделать?";
		talk13Esp[5] = "-Cometí un error, de Tony! ¿Qué se puede hacer?";
		
		// Talk 14
		
		talk14Eng = new string[4];
		
		// Talk 14 has four lines. Index 3 has the same text as the closing lines of talks 2, 4 and
		// 13, at their indices 5, 3 and 4.
		talk14Rus = new string[4];
		talk14Esp = new string[4];
		
		talk14Eng[0] = "-All OK, Tony! There was $ 300 thousand in cash!"; 
		talk14Rus[0] = "-Все ОК, сделано Тони! Там было $300 штук налом!"; 
		talk14Esp[0] = "-Todo hecho, de Tony! Tomé $ 300 mil en efectivo!";
		
		talk14Eng[1] = "-Well done, Carl, yours is $100 thousand!"; 
		talk14Rus[1] = "-Молодец, Карл, твоих $100 косарей!"; 
		talk14Esp[1] = "-Bien hecho, Carl, ganado otros $ 100 mil!";
		
		talk14Eng[2] = "You go on meeting at parking of supermarket. Get ready for shootout.";
		talk14Rus[2] = "Нужно сгонять на стрелку на стоянке у супермаркета. Готовься к перестрелке.";
		talk14Esp[2] = "Debe ir a la reunión en el aparcamiento del supermercado. Prepárese para el disparo.";
		
		talk14Eng[3] = "-It will be done, Tony!";
		talk14Rus[3] = "-Будет сделано, Тони!";
		talk14Esp[3] = "-Así se hará, de Tony!";
		
		// Talk 15
		
		talk15Eng = new string[6];
		
		// Talk 15, the last, has six lines; indices 1 to 4 belong to one speaker, since 2, 3 and 4
		// carry no dash.
		talk15Rus = new string[6];
		talk15Esp = new string[6];
		
		talk15Eng[0] = "-I killed all at the meeting, Tony!"; 
		talk15Rus[0] = "-Я замочил всех на стрелке, Тони!"; 
		talk15Esp[0] = "-Maté a todos en la reunión, de Tony!";
		
		talk15Eng[1] = "-I believed in you, Carl! For your work get $10k."; 
		talk15Rus[1] = "-Я верил в тебя, Карл! За работу тебе $10 штук."; 
		talk15Esp[1] = "-Yo creía en ti, Carl! Para los trabajos de obtener $ 10k.";
		
		talk15Eng[2] = "I go north, Carl, need to solve some business there. I appoint you the chief gangster in this city.";
		talk15Rus[2] = "Я еду на север, Карл, нужно провернуть кое-какие дела там. Тебя оставляю смотрящим за городом.";
		talk15Esp[2] = "Voy norte, Carl, necesito resolver algunos negocios allí. Yo te nombro jefe mafioso de la ciudad.";
		
		talk15Eng[3] = "I leave here Hugh Jones to help. But today he was arrested by police for drugs.";
		talk15Rus[3] = "Помошником оставляю твоего кореша Хью Джонса. Но его сегодня задержала полиция за наркоту.";
		talk15Esp[3] = "Os dejo aquí Hugh Jones para ayudar. Pero hoy en día que fue detenido por la policía por las drogas.";
		
		talk15Eng[4] = "You need to get him out of the police station. Do it - and city is yours! ";
		talk15Rus[4] = "Тебе нужно вытащить его из полицейского участка. Справишься - и город твой!";
		talk15Esp[4] = "Es necesario para sacarlo de la estación de policía. Hacerlo - y la ciudad es tuya!";
		
		talk15Eng[5] = "-Thank you, Tony, for the trust! In the city will be full order!";
		talk15Rus[5] = "-Благодарю, Тони, за доверие! В городе будет полнейший порядок!";
		talk15Esp[5] = "-Gracias, Tony, por la confianza! La ciudad es pedido completo!";

		
		
	}
	

}
