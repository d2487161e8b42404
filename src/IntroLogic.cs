/*
 * Runs a menu that slides a row of pages left and right. The menus object's x is the page number.
 * Start loads the saved upgrade count and the three bike modifiers from PlayerPrefs, makes the
 * fade overlay opaque and fills in the per-track summaries. Update runs every frame. It sets which
 * navigation tiles show, dims upgrade tiles that have hit a limit, fades in or out and runs the
 * slides. It then polls each tile's CheapJoystick tapCount, and all taps share one debounce timer,
 * delay. Choosing a track refreshes its stats through UpdateStats, and the last step fades out and
 * loads a scene picked by Globals.lev.
 */
using UnityEngine;

[System.Serializable]
public class IntroLogic : MonoBehaviour 
{
	
	/// <summary>
	/// Debounce timer shared by every tile handler. Each accepted tap sets it to 0.5 (0.25 for
	/// upgrade tiles), and Update counts it down by frame time; taps only register while it is zero
	/// or below.
	/// </summary>
	public float delay;
	/// <summary>
	/// Seconds left in a slide. Right moves the menus toward smaller x and left toward larger x;
	/// while either is above zero the menus are moved by time rather than pinned to page.
	/// </summary>
	public float shuffleR;
	public float shuffleL;
	
	/// <summary>
	/// Found by name in Start, so any inspector value is replaced there.
	/// </summary>
	public GameObject menus;
	/// <summary>
	/// Base local x of the three scroll markers; Start reassigns the same value, so editing it in
	/// the inspector has no effect at run time.
	/// </summary>
	public float scrollstart = (32.44476f + 24);
	/// <summary>
	/// The x the menus settle on and the id of the current page, always stepped by 30: 30 is the
	/// opening page, 0 the one after it, then -30 and -60, and 60 is reached by going back from 30.
	/// </summary>
	public int page = 30;
	
	public GameObject remupg;
	
	/// <summary>
	/// 0 while the menu runs; set to 1 by the final next tap, which makes Update fade out and then
	/// load a level.
	/// </summary>
	public int iswinning;
	
	public GameObject selectok;
	public GameObject selectcancel;
	public GameObject select;
	
	public Texture btninstr;
	public Texture btnback;
	
	public Texture btnsndoff;
	public Texture btnsndon;
	
	/// <summary>
	/// Stops each object tagged "sound" that is playing, then plays the object with the given name,
	/// so only one of these clips is heard at a time.
	/// </summary>
	public virtual void  playsound( string sound)
	{
		GameObject[] sounds = GameObject.FindGameObjectsWithTag("sound");
		
		for(int i=0; i<sounds.Length; i++)
		{
			if(sounds[i].audio.isPlaying)
				sounds[i].audio.Stop();
		}
		
		GameObject.Find(sound).audio.Play();
	}

    public virtual void Start()
	{
		
		Globals.ToggleSound();
		// The sound tile texture follows Globals.soundoff with the same mapping the toggle handler
		// in Update uses, so the icon matches after a scene reload.
		if(Globals.soundoff == 0)
			GameObject.Find("tile_sndonoff").renderer.material.SetTexture("_MainTex", this.btnsndoff);
		else
			GameObject.Find("tile_sndonoff").renderer.material.SetTexture("_MainTex", this.btnsndon);
		
		Globals.lapmsg = -1;
		Globals.collisionmsgA = -1;
		Globals.collisionmsgB = -1;
		Globals.collisionmsgDIR = -1;
		
		iswinning = 0;
		
		menus = GameObject.Find("menus");
		// Start overrides these public fields, so the menu always opens on page 30 with a
		// half-second tap lockout, whatever the inspector holds.
		page = 30;
		delay = 0.5f;
		scrollstart = (32.44476f + 24);
		
		// Saved values are strings, written back as strings by the upgrade handlers; first run
		// defaults to 0 upgrades and every modifier at 1.
		Globals.upgrades = System.Convert.ToInt32(PlayerPrefs.GetString("upgrades", "0"));
		
		Globals.modaccel = System.Convert.ToSingle(PlayerPrefs.GetString("modaccel", "1"));
		Globals.modsteering = System.Convert.ToSingle(PlayerPrefs.GetString("modsteering", "1"));
		Globals.modweight = System.Convert.ToSingle(PlayerPrefs.GetString("modweight", "1"));
		
		// Starting fully opaque lets the fade-in branch in Update reveal the scene over half a
		// second, losing alpha at 2 per second.
		Color fadeColor = GameObject.Find("fade").guiTexture.color;
		fadeColor.a = 1f;
		GameObject.Find("fade").guiTexture.color = fadeColor;
		GameObject.Find("tile_prev").renderer.material.SetTexture("_MainTex", this.btninstr);
		
		// Track summaries depend only on saved prefs, so they are built once here rather than
		// every frame.
		this.UpdateLevs();
    }
	
    public virtual void Update()
	{
		// Next is hidden on pages 0 and -30, where picking a tile is what moves on, and shown on
		// 30, -60 and beyond.
		if(this.page < 30 && this.page > -60 )
			GameObject.Find("tile_next").renderer.enabled = false;
		else
			GameObject.Find("tile_next").renderer.enabled = true;
		// Below page 30 the prev tile is a back button; on 30 and above it shows the instructions
		// texture.
		if(this.page < 30 )
			GameObject.Find("tile_prev").renderer.material.SetTexture("_MainTex", this.btnback);
		else
			GameObject.Find("tile_prev").renderer.material.SetTexture("_MainTex", this.btninstr);
		
		// On page 60 every navigation tile is hidden, so this class offers no way back from it;
		// the checks below re-enable prev and sound only once page is 30 or less again.
		if(this.page == 60)
		{
			GameObject.Find("tile_next").renderer.enabled = false;
			GameObject.Find("tile_prev").renderer.enabled = false;
			GameObject.Find("tile_sndonoff").renderer.enabled = false;
		}
		
		if(this.page <= 30 )
		{
			GameObject.Find("tile_prev").renderer.enabled = true;
			GameObject.Find("tile_sndonoff").renderer.enabled = true;
		}
		
		Color tileColor;
		
        // All six upgrade tiles are reset to opaque each frame before the limit checks, so a tile
        // dimmed earlier lights up again once its condition clears.
        tileColor = GameObject.Find("tile_right1").renderer.material.color;
		tileColor.a = 1f;
		GameObject.Find("tile_right1").renderer.material.color = tileColor;
		tileColor = GameObject.Find("tile_right2").renderer.material.color;
		tileColor.a = 1f;
		GameObject.Find("tile_right2").renderer.material.color = tileColor;
		tileColor = GameObject.Find("tile_right3").renderer.material.color;
		tileColor.a = 1f;
		GameObject.Find("tile_right3").renderer.material.color = tileColor;
		
        tileColor = GameObject.Find("tile_left1").renderer.material.color;
		tileColor.a = 1f;
		GameObject.Find("tile_left1").renderer.material.color = tileColor;
		tileColor = GameObject.Find("tile_left2").renderer.material.color;
		tileColor.a = 1f;
		GameObject.Find("tile_left2").renderer.material.color = tileColor;
		tileColor = GameObject.Find("tile_left3").renderer.material.color;
		tileColor.a = 1f;
		GameObject.Find("tile_left3").renderer.material.color = tileColor;
		
		
		// With no upgrades left, every right tile (spend) is dimmed, while left tiles (refund)
		// stay lit unless their stat is at its floor.
		if(Globals.upgrades == 0)
		{
			tileColor = GameObject.Find("tile_right1").renderer.material.color;
			tileColor.a = 0.1f;
			GameObject.Find("tile_right1").renderer.material.color = tileColor;
			tileColor = GameObject.Find("tile_right2").renderer.material.color;
			tileColor.a = 0.1f;
			GameObject.Find("tile_right2").renderer.material.color = tileColor;
			tileColor = GameObject.Find("tile_right3").renderer.material.color;
			tileColor.a = 0.1f;
			GameObject.Find("tile_right3").renderer.material.color = tileColor;
		}
		
		// Each modifier runs from 0.5 to 1.5; a tile is dimmed when its stat is at the end that
		// tile moves toward.
		if(Globals.modsteering >= 1.5f)
		{
			tileColor = GameObject.Find("tile_right3").renderer.material.color;
			tileColor.a = 0.1f;
			GameObject.Find("tile_right3").renderer.material.color = tileColor;
		}
		if(Globals.modsteering <= 0.5f )
		{
			tileColor = GameObject.Find("tile_left3").renderer.material.color;
			tileColor.a = 0.1f;
			GameObject.Find("tile_left3").renderer.material.color = tileColor;
		}
		
		if(Globals.modweight >= 1.5f )
		{
			tileColor = GameObject.Find("tile_right2").renderer.material.color;
			tileColor.a = 0.1f;
			GameObject.Find("tile_right2").renderer.material.color = tileColor;
		}
		if(Globals.modweight <= 0.5f )
		{
			tileColor = GameObject.Find("tile_left2").renderer.material.color;
			tileColor.a = 0.1f;
			GameObject.Find("tile_left2").renderer.material.color = tileColor;
		}
		
		if(Globals.modaccel >= 1.5f )
		{
			tileColor = GameObject.Find("tile_right1").renderer.material.color;
			tileColor.a = 0.1f;
			GameObject.Find("tile_right1").renderer.material.color = tileColor;
		}
		if(Globals.modaccel <= 0.5f )
		{
			tileColor = GameObject.Find("tile_left1").renderer.material.color;
			tileColor.a = 0.1f;
			GameObject.Find("tile_left1").renderer.material.color = tileColor;
		}
		
		
		
		// The nested ifs have no braces, so each condition guards only the block below it.
		if(this.iswinning == 0)
		if(GameObject.Find("fade").guiTexture.color.a > 0)
		{
			Color fadeColor = GameObject.Find("fade").guiTexture.color;
			fadeColor.a = GameObject.Find("fade").guiTexture.color.a - Time.deltaTime*2;
			GameObject.Find("fade").guiTexture.color = fadeColor;
		}
		// Fade-out also lowers this object's audio volume at the same rate, so the music fades
		// with the picture.
		if(this.iswinning == 1)
		if(GameObject.Find("fade").guiTexture.color.a < 1)
		{
			Color fadeColor = GameObject.Find("fade").guiTexture.color;
			fadeColor.a = GameObject.Find("fade").guiTexture.color.a + Time.deltaTime*2;
			GameObject.Find("fade").guiTexture.color = fadeColor;
			this.audio.volume = this.audio.volume - Time.deltaTime*2;
		}
		
		// Only tracks 7 to 12 map to a scene, in pairs: 7 or 8 loads scene 1, 9 or 10 scene 2, 11
		// or 12 scene 3. Any other lev leaves the screen faded with nothing loaded.
		if(this.iswinning == 1)
		if(GameObject.Find("fade").guiTexture.color.a >= 1)
		{
			if(Globals.lev == 7 || Globals.lev == 8)
				Application.LoadLevel(1);
			if(Globals.lev == 9 || Globals.lev == 10)
				Application.LoadLevel(2);
			if(Globals.lev == 11 || Globals.lev == 12)
				Application.LoadLevel(3);
		}
		
		this.remupg.GetComponent<TextMesh>().text = "remaining upgrades: " +Globals.upgrades;
		
		// Runs before the tap handlers, so a tap can be accepted on the frame the timer reaches
		// zero or below.
		if(this.delay > 0)
			this.delay -= Time.deltaTime;
		
		Vector3 menuPosition;
		
		if(this.shuffleR > 0)
		{
			menuPosition = this.menus.transform.position;
			menuPosition.x = this.menus.transform.position.x - (120*Time.deltaTime);
			this.menus.transform.position = menuPosition;
			this.shuffleR -= Time.deltaTime;
		}
		if(this.shuffleL > 0)
		{
			menuPosition = this.menus.transform.position;
			menuPosition.x = this.menus.transform.position.x + (120*Time.deltaTime);
			this.menus.transform.position = menuPosition;
			this.shuffleL -= Time.deltaTime;
		}
		
		// Outside a slide this runs every frame, so while idle the menus' x always equals page.
		if(this.shuffleL <= 0 && this.shuffleR <= 0)
		{
			menuPosition = this.menus.transform.position;
			menuPosition.x = this.page;
			this.menus.transform.position = menuPosition;
		}
		
		// The handlers below run in source order and each sets delay, so at most one tile action
		// fires per frame, and when several fire together the earlier one in the code wins.
		if(GameObject.Find("tile_next").renderer.enabled == true
		&& GameObject.Find("tile_next").GetComponent<CheapJoystick>().tapCount > 0 && this.delay <= 0)
        {
            // 0.25 s at 120 units per second moves the menus 30 units, exactly one page. Once the
            // slide ends, x is pinned to the page, so frame-time rounding never builds up.
            this.shuffleR = 0.25f;
			
			this.delay = 0.5f;
			
			// From the opening page, next moves to page 0 and plays the location prompt; the check
			// below still sees the new value 0, so it does not also fire.
			if(this.page == 30)
			{
				this.page -= 30;
				this.playsound("choosealocation");
				this.selectok.audio.Play();
			}
			
			// From page -60, next steps to -90 and starts the fade-out and level load by setting
			// iswinning.
			if(this.page == -60)
			{
				this.page -= 30;
				this.iswinning = 1;
				this.selectok.audio.Play();
			}
		}
		
		// Back adds 30, so from page 30 it reaches page 60, where all navigation tiles are hidden.
		if(GameObject.Find("tile_prev").renderer.enabled == true
		&& GameObject.Find("tile_prev").GetComponent<CheapJoystick>().tapCount > 0
			&& this.delay <= 0)
		{
		
			// The same tap also sets delay to 1 on the InstructionLogic found under "instr".
			GameObject.Find("instr").GetComponent<InstructionLogic>().delay = 1;
			
			this.shuffleL = 0.25f;
			
			delay = 0.5f;
			
			this.page += 30;
			
			this.selectcancel.audio.Play();
			
		}
		
		// Flips Globals.soundoff and its tile texture first, then calls Globals.ToggleSound, so it
		// runs after the flag has its new value.
		if(GameObject.Find("tile_sndonoff").renderer.enabled == true
		&& GameObject.Find("tile_sndonoff").GetComponent<CheapJoystick>().tapCount > 0 && this.delay <= 0)
        {
			this.delay = 0.5f;
			if(Globals.soundoff == 0)
			{
				Globals.soundoff = 1;
				GameObject.Find("tile_sndonoff").renderer.material.SetTexture("_MainTex", this.btnsndon);
			}
			else
			{
				Globals.soundoff = 0;
				GameObject.Find("tile_sndonoff").renderer.material.SetTexture("_MainTex", this.btnsndoff);
			}
			Globals.ToggleSound();
			
		}
		
		
		// Each track tile stores its lev and direction before calling UpdateStats, which builds
		// its pref keys from both. Odd levs 7, 9 and 11 are forward and even levs are reverse.
		// These taps are not checked against page.
		if(GameObject.Find("tile_lev1A").GetComponent<CheapJoystick>().tapCount > 0 && this.delay <= 0)
        {
			Globals.lev = 7;
			Globals.direction = "forward";
			this.UpdateStats();
			this.shuffleR = 0.25f;
			
			this.delay = 0.5f;
			
			this.page -= 30;
			this.playsound("chooseanevent");
			this.selectok.audio.Play();
		}
		
		if(GameObject.Find("tile_lev1B").GetComponent<CheapJoystick>().tapCount > 0 && this.delay <= 0)
        {
			
			Globals.lev = 8;
			Globals.direction = "reverse";
			this.UpdateStats();
			this.shuffleR = 0.25f;
			
			this.delay = 0.5f;
			
			this.page -= 30;
			this.playsound("chooseanevent");
			this.selectok.audio.Play();
		}
		
		
		
		
		if(GameObject.Find("tile_lev2A").GetComponent<CheapJoystick>().tapCount > 0 && this.delay <= 0)
        {
			
			Globals.lev = 9;
			Globals.direction = "forward";
			this.UpdateStats();
			this.shuffleR = 0.25f;
			
			this.delay = 0.5f;
			
			this.page -= 30;
			this.playsound("chooseanevent");
			this.selectok.audio.Play();
		}
		
		if(GameObject.Find("tile_lev2B").GetComponent<CheapJoystick>().tapCount > 0 && this.delay <= 0)
        {
			
			Globals.lev = 10;
			Globals.direction = "reverse";
			this.UpdateStats();
			this.shuffleR = 0.25f;
			
			this.delay = 0.5f;
			
			this.page -= 30;
			this.playsound("chooseanevent");
			this.selectok.audio.Play();
		}
		
		
		
		if(GameObject.Find("tile_lev3A").GetComponent<CheapJoystick>().tapCount > 0 && this.delay <= 0)
        {
			
			Globals.lev = 11;
			Globals.direction = "forward";
			this.UpdateStats();
			this.shuffleR = 0.25f;
			
			this.delay = 0.5f;
			
			this.page -= 30;
			this.playsound("chooseanevent");
			this.selectok.audio.Play();
		}
		
		if(GameObject.Find("tile_lev3B").GetComponent<CheapJoystick>().tapCount > 0 && this.delay <= 0)
        {
			
			Globals.lev = 12;
			Globals.direction = "reverse";
			this.UpdateStats();
			this.shuffleR = 0.25f;
			
			this.delay = 0.5f;
			
			this.page -= 30;
			this.playsound("chooseanevent");
			this.selectok.audio.Play();
		}
		
		
		
		
		// Mode tiles store one of five mode strings, advance one page and play the customise
		// prompt.
		if(GameObject.Find("tile_mode1").GetComponent<CheapJoystick>().tapCount > 0 
			&& this.delay <= 0)
        {
			Globals.mode = "race";
            this.shuffleR = 0.25f;
			
			this.delay = 0.5f;
			
			this.page -= 30;
			this.playsound("customise");
			this.selectok.audio.Play();
		}
		
		if(GameObject.Find("tile_mode2").GetComponent<CheapJoystick>().tapCount > 0 
			&& this.delay <= 0)
        {
			Globals.mode = "time";
            this.shuffleR = 0.25f;
			
			this.delay = 0.5f;
			
			this.page -= 30;
			this.playsound("customise");
			this.selectok.audio.Play();
		}
		
		
		
		if(GameObject.Find("tile_mode3").GetComponent<CheapJoystick>().tapCount > 0 
			&& this.delay <= 0)
        {
			Globals.mode = "elim";
            this.shuffleR = 0.25f;
			
			this.delay = 0.5f;
			
			this.page -= 30;
			this.playsound("customise");
			this.selectok.audio.Play();
		}
		
		if(GameObject.Find("tile_mode4").GetComponent<CheapJoystick>().tapCount > 0
			&& this.delay <= 0)
        {
			Globals.mode = "survival";
            this.shuffleR = 0.25f;
			
			this.delay = 0.5f;
			
			this.page -= 30;
			this.playsound("customise");
			this.selectok.audio.Play();
		}
		
		
		
		
		if(GameObject.Find("tile_mode5").GetComponent<CheapJoystick>().tapCount > 0 && this.delay <= 0)
        {
			Globals.mode = "marathon";
            this.shuffleR = 0.25f;
			
			this.delay = 0.5f;
			
			this.page -= 30;
			this.playsound("customise");
			this.selectok.audio.Play();
		}
		
		
		// Each marker sits at scrollstart plus the modifier minus 1, so the 0.5 to 1.5 range spans
		// one unit: modaccel 1.3 puts tile_scroll1 at scrollstart + 0.3.
		Vector3 scrollPosition;
		scrollPosition = GameObject.Find("tile_scroll1").transform.localPosition;
		scrollPosition.x = this.scrollstart+(Globals.modaccel-1);
		GameObject.Find("tile_scroll1").transform.localPosition = scrollPosition;
		scrollPosition = GameObject.Find("tile_scroll2").transform.localPosition;
		scrollPosition.x = this.scrollstart+(Globals.modweight-1);
		GameObject.Find("tile_scroll2").transform.localPosition = scrollPosition;
		scrollPosition = GameObject.Find("tile_scroll3").transform.localPosition;
		scrollPosition.x = this.scrollstart+(Globals.modsteering-1);
		GameObject.Find("tile_scroll3").transform.localPosition = scrollPosition;
		
		
		// A left tap lowers the stat by 0.1 and refunds one upgrade, saving both at once. It has
		// no upgrade check, only the 0.5 floor, and sets the shorter 0.25 delay so repeated taps
		// step faster.
		if(GameObject.Find("tile_left1").GetComponent<CheapJoystick>().tapCount > 0
			&& this.delay <= 0)
		{
			GameObject.Find("expl").GetComponent<TextMesh>().text = "slower turbo give less speed with a faster recharge rate";
			
			if(Globals.modaccel > 0.5f)
			{
				Globals.modaccel -= 0.1f;
				this.delay = 0.25f;
				Globals.upgrades++;
				PlayerPrefs.SetString("upgrades", ""+Globals.upgrades);
				PlayerPrefs.SetString("modaccel", ""+Globals.modaccel);
				this.select.audio.Play();
			}
		}
		// A right tap needs a spare upgrade and a stat below 1.5; with none left the explanation
		// text is cleared and nothing changes.
		if(GameObject.Find("tile_right1").GetComponent<CheapJoystick>().tapCount > 0
			&& this.delay <= 0)
		{
			if(Globals.upgrades > 0)
				GameObject.Find("expl").GetComponent<TextMesh>().text = "faster turbo gives more speed with a slower recharge rate";
			else
				GameObject.Find("expl").GetComponent<TextMesh>().text = "";
			
			if(Globals.modaccel < 1.5f && Globals.upgrades > 0)
			{
				Globals.modaccel += 0.1f;
				this.delay = 0.25f;
				Globals.upgrades--;
				PlayerPrefs.SetString("upgrades", ""+Globals.upgrades);
				PlayerPrefs.SetString("modaccel", ""+Globals.modaccel);
				this.select.audio.Play();
			}
		}
			
		// Same refund pattern as the turbo tiles, applied to modweight.
		if(GameObject.Find("tile_left2").GetComponent<CheapJoystick>().tapCount > 0
			&& this.delay <= 0)
		{
			GameObject.Find("expl").GetComponent<TextMesh>().text = "lighter bikes go slower downhill but slow down less uphill";
			
			if(Globals.modweight > 0.5f)
			{
				Globals.modweight -= 0.1f;
				this.delay = 0.25f;
				Globals.upgrades++;
				PlayerPrefs.SetString("upgrades", ""+Globals.upgrades);
				PlayerPrefs.SetString("modweight", ""+Globals.modweight);
				this.select.audio.Play();
			}
		}
		// Same spend pattern as the turbo tiles, applied to modweight.
		if(GameObject.Find("tile_right2").GetComponent<CheapJoystick>().tapCount > 0
			&& this.delay <= 0)
		{
			if(Globals.upgrades > 0)
				GameObject.Find("expl").GetComponent<TextMesh>().text = "heavier bikes go faster downhill and slow down less after a crash";
			else
				GameObject.Find("expl").GetComponent<TextMesh>().text = "";
			
			if(Globals.modweight < 1.5f && Globals.upgrades > 0)
			{
				Globals.modweight += 0.1f;
				this.delay = 0.25f;
				Globals.upgrades--;
				PlayerPrefs.SetString("upgrades", ""+Globals.upgrades);
				PlayerPrefs.SetString("modweight", ""+Globals.modweight);
				this.select.audio.Play();
			}
		}	
			
		// Same refund pattern, applied to modsteering.
		if(GameObject.Find("tile_left3").GetComponent<CheapJoystick>().tapCount > 0
			&& this.delay <= 0)
		{
			GameObject.Find("expl").GetComponent<TextMesh>().text = "the steering becomes less responsive";
			
			if(Globals.modsteering > 0.5f)
			{
				Globals.modsteering -= 0.1f;
				Globals.upgrades++;
				this.delay = 0.25f;
				PlayerPrefs.SetString("upgrades", ""+Globals.upgrades);
				PlayerPrefs.SetString("modsteering", ""+Globals.modsteering);
				this.select.audio.Play();
			}
		}
		// Same spend pattern, applied to modsteering.
		if(GameObject.Find("tile_right3").GetComponent<CheapJoystick>().tapCount > 0
			&& this.delay <= 0)
		{
			if(Globals.upgrades > 0)
				GameObject.Find("expl").GetComponent<TextMesh>().text = "the steering becomes more responsive";
			else
				GameObject.Find("expl").GetComponent<TextMesh>().text = "";
			
			if(Globals.modsteering < 1.5f && Globals.upgrades > 0)
			{
				Globals.modsteering += 0.1f;
				Globals.upgrades--;
				this.delay = 0.25f;
				PlayerPrefs.SetString("upgrades", ""+Globals.upgrades);
				PlayerPrefs.SetString("modsteering", ""+Globals.modsteering);
				this.select.audio.Play();
			}
		}
		
	}
	/// <summary>
	/// For tracks 7 to 12, checks all five modes' saved results and writes a count line to the
	/// matching levstats text.
	/// </summary>
	public virtual void  UpdateLevs()
	{
		int lvwin = 0;
		int lvtried = 0;
		
		for(int j = 7; j <= 12; j++)
		{
			lvwin = 0;
			lvtried = 0;
			for(int i = 1; i <= 5; i++)
			{
				string race_mod = "race";
				if(i == 2)
					race_mod = "elim";
				if(i == 3)
					race_mod = "marathon";
				if(i == 4)
					race_mod = "survival";
				if(i == 5)
					race_mod = "time";
				
				string dir_mod = "forward";
				// Even track numbers are the reverse layouts, matching the direction the track
				// tiles in Update store.
				if(j == 8 || j == 10 || j == 12)
					dir_mod = "reverse";
				
				// Keys join prefix, mode, direction and track, such as "posraceforward7". A
				// position of "1" counts as a win and any time other than the default "0" counts
				// as tried.
				string pos = PlayerPrefs.GetString("pos"+race_mod+dir_mod+j, "0");
				string time = PlayerPrefs.GetString("time"+race_mod+dir_mod+j, "0");
				
				if(pos == "1")
					lvwin++;
				if(time != "0")
					lvtried++;
			}
			// Track 9 with race won and two other modes run reads "3/5 tried - 1/4 won".
			GameObject.Find("levstats"+j).GetComponent<TextMesh>().text = ""+lvtried +"/5 tried - "+lvwin +"/4 won";
		}
	}
	
	/// <summary>
	/// Fills the five mode panels for the chosen track. It must run after Globals.lev and
	/// Globals.direction are set, because every key is built from them.
	/// </summary>
	public virtual void  UpdateStats()
	{
		string str = "";
		// Adds an English suffix to the saved place: "2" becomes "2nd", "5" becomes "5th".
		string pos = PlayerPrefs.GetString("posrace"+Globals.direction+Globals.lev, "0");
		if(pos == "1")
			pos = pos+"st";
		else if(pos == "2")
			pos = pos+"nd";
		else if(pos == "3")
			pos = pos+"rd";
		else
			pos = pos+"th";
		// A missing position defaults to "0", which becomes "0th" and is shown as DNF.
		if(pos == "0th")
			pos = "DNF";
		string time = PlayerPrefs.GetString("timerace"+Globals.direction+Globals.lev, "0");
		string speed = PlayerPrefs.GetString("speedrace"+Globals.direction+Globals.lev, "0");
		// Time is cut to whole seconds and speed is multiplied by 150 then cut, so a saved speed
		// of 0.5 shows as 75 mph. float.Parse throws if a saved value is not a number.
		str = "best pos: "+pos+"\nbest time: "+(int)(( float.Parse(time)) )
			+ "sec\nbest speed: "+(int)((float.Parse(speed) * 150))+ "mph";
			
		GameObject.Find("modestats01").GetComponent<TextMesh>().text = str;
		
		str = "";
		// The time mode panel shows no position line, only time and speed.
		time = PlayerPrefs.GetString("timetime"+Globals.direction+Globals.lev, "0");
		speed = PlayerPrefs.GetString("speedtime"+Globals.direction+Globals.lev, "0");
		str = "best time: "+(int)(( float.Parse(time)) )
			+ "sec\nbest speed: "+(int)((float.Parse(speed) * 150))+ "mph";
		GameObject.Find("modestats02").GetComponent<TextMesh>().text = str;
		
		str = "";
		pos = PlayerPrefs.GetString("poselim"+Globals.direction+Globals.lev, "0");
		if(pos == "1")
			pos = pos+"st";
		else if(pos == "2")
			pos = pos+"nd";
		else if(pos == "3")
			pos = pos+"rd";
		else
			pos = pos+"th";
		if(pos == "0th")
			pos = "DNF";
		time = PlayerPrefs.GetString("timeelim"+Globals.direction+Globals.lev, "0");
		speed = PlayerPrefs.GetString("speedelim"+Globals.direction+Globals.lev, "0");
		str = "best pos: "+pos+"\nbest time: "+(int)(( float.Parse(time)) )
			+ "sec\nbest speed: "+(int)((float.Parse(speed) * 150))+ "mph";
		GameObject.Find("modestats03").GetComponent<TextMesh>().text = str;
		
		str = "";
		pos = PlayerPrefs.GetString("possurvival"+Globals.direction+Globals.lev, "0");
		if(pos == "1")
			pos = pos+"st";
		else if(pos == "2")
			pos = pos+"nd";
		else if(pos == "3")
			pos = pos+"rd";
		else
			pos = pos+"th";
		if(pos == "0th")
			pos = "DNF";
		time = PlayerPrefs.GetString("timesurvival"+Globals.direction+Globals.lev, "0");
		speed = PlayerPrefs.GetString("speedsurvival"+Globals.direction+Globals.lev, "0");
		// Survival also shows the saved lap count as stored, defaulting to "0".
		string lapsurvive = PlayerPrefs.GetString("lapssurvival"+Globals.direction+Globals.lev, "0");
		str = "best pos: "+pos+"\nmost laps: "+lapsurvive+"\nbest time: "+(int)(( float.Parse(time)) )
			+ "sec\nbest speed: "+(int)((float.Parse(speed) * 150))+ "mph";
		GameObject.Find("modestats04").GetComponent<TextMesh>().text = str;
		
		str = "";
		pos = PlayerPrefs.GetString("posmarathon"+Globals.direction+Globals.lev, "0");
		if(pos == "1")
			pos = pos+"st";
		else if(pos == "2")
			pos = pos+"nd";
		else if(pos == "3")
			pos = pos+"rd";
		else
			pos = pos+"th";
		if(pos == "0th")
			pos = "DNF";
		time = PlayerPrefs.GetString("timemarathon"+Globals.direction+Globals.lev, "0");
		speed = PlayerPrefs.GetString("speedmarathon"+Globals.direction+Globals.lev, "0");
		str = "best pos: "+pos+"\nbest time: "+(int)(( float.Parse(time)) )
			+ "sec\nbest speed: "+(int)((float.Parse(speed) * 150))+ "mph";
		GameObject.Find("modestats05").GetComponent<TextMesh>().text = str;
	}
}
