using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Ball controller for one level: reads swipes, pushes the ball while the finger moves, resets it
/// after each shot, counts goals and shots, and decides win or loss once the shots run out.
/// </summary>
public class SwipeControl : MonoBehaviour {
	Vector3 fp;             //First finger  position    
	Vector3 lp;             //Last  finger  position
	
	
	float dragDistance;     //Magnitud de deslizamiento
	
	
	
	public float power = 10f;       //Fueza del disparo
	
	Vector3 footballPos;    //Posicion inicial del Balon
	
	
	Vector3 oppKickDir;         //Direccion del 'Chute' del balon
    public Rigidbody rb;            //Componente rigidbody del balon
	
	
	public bool triggered;          //Booleano para saber si la OOPP ha tocado el balon
	public List<Vector2> arrayOfpos;  // Array para guardar trazado del swipe
	
	
	Vector2 touchPosReal;           //Posicion del TOUCH corregida
	bool cronoLanzado;             // Booleano Crono lanzado
	
	bool returnBallLanzado;        // Booleano ReturnBall lanzado
	
	
	public Animator tiradorAnimation; // Animador  del tirador
	public Animator porteroAnimation; // Animador  del portero

    public GameObject porteria;     //Prefab porteria
    bool swipeBloqueado;            //Booleano swipe bloqueado
    public GameObject barraPuntos;   //Barra de puntuacion
    int puntos;                     // Número de puntos

    public Text numTirosText;       // Texto que indica el número de tiros del player
    public Text monedasTotalesText; // COntador monedas del player
    int monedasTotales;             //Monedas del player

    public GameObject panelPartidaGanada;   // Panel de partida ganada
    public GameObject panelPartidaPerdida; // Panel de partida perdida

    public Image imagenGanado;          // Iamgen que muestra el "Goooal!" en tamaño grande y tal
    bool GolMarcado;                       // COntrolador que indica que se ha marcado gol
    int widthGol;                           // Alto y ancho de la imanen que muestra el gol

    public GameObject tutorial;         // En el caso de estar en el training enseña el tutorial
    public AudioSource chut, palo, gol, click, monedas, efectoFin;  // Audios del juego --> Aqui no se hace nada mas que asignar. En cada caso que se le llame se reproducir el audio

    int nivel;                              // El nivel actual del player
    int nivelTotal;                         // El nivel mas alto alcanzado por el player
    int[] arrayOfIntsRecibido;              // Array de estrellitas recuperadas de la rom

    public Image[] estrellas;               // Las estrellitas

    bool swipeLanzado;                      // Booleano que indica que el swipe se ha lanzado (del TOUCH_BEGIN AL TOUCH_END)

    public Button botHome;                  // Boton Home 

    public Text nivelActualText;            // Texto del panel con el nivel actual en el que estas
    public Text nivelActualText2;           // Texto del panel con el nivel actual en el que estas (pero de cara a la galeria que el cliente vea que estas en el nivel X y no en el 0 como en el codigo [ cojones con los codes])

    public GameObject[] posicionesRandom;   // Posiciones randoms del Nivel Training.
    GameObject Entorno;                     // Objeto entorno. Padre de la porteria y camaras pensado para cambiar sus 'and ' y 'position' y asi que cuando vaya cambiando de tiro no aparezca en el mismo sitio
	float factor = 50f;
	bool returned = true; 							// Si la bola se ha puesto a velocidad cero o no
	
	int tiros = 10;

	void Start () {
        Entorno = GameObject.FindGameObjectWithTag("Entorno");

        if(PlayerPrefs.GetInt("volume",1) == 0)
        {
            AudioListener.volume = 0;
        }
        nivel = PlayerPrefs.GetInt("nivel", 1);
        nivelActualText.text = "Level " + nivel;
        nivelActualText2.text = "Level " + nivel;
        nivelTotal = PlayerPrefs.GetInt("nivelTotal", 0);
        arrayOfIntsRecibido = new int[60];
        // A stored array replaces the 60 slots made above; on a first run nothing is stored and the
        // level keeps them.
        if (PlayerPrefsX.GetIntArray("EstrellasArray").Length > 0)
        arrayOfIntsRecibido = PlayerPrefsX.GetIntArray("EstrellasArray");
        monedasTotalesText.text = string.Empty + PlayerPrefs.GetInt("monedasTotales", 0);
        monedasTotales = PlayerPrefs.GetInt("monedasTotales",0);
		// factor starts as power, so the force in movContinuo scales with power squared.
		factor = power;
		arrayOfpos = new List<Vector2>();
		rb = GetComponent<Rigidbody>();
		Time.timeScale = 1;                 
		// Minimum per-sample drag for movContinuo to push the ball; integer division, so a
		// 1920-pixel-high screen gives 19.
		dragDistance = Screen.height / 100;
		// Global gravity, set for every scene loaded after this one too, not just this ball.
		Physics.gravity = new Vector3(0, -20.0F, 0);//Modificamos el valor de la GRAVEDAD inicial
        footballPos = transform.position;
        tiradorAnimation.speed = 1f;
        tiradorAnimation.Play("previoChut");
        cargaInicial();
    }

    void Update()
    {
        // Input is read only while the ball rests at its start; ReturnBall and the timeout clear
        // this until the ball has been reset.
        if(returned)
        playerLogic();

        // Grows the goal image 25 units per frame up to 600, so it takes 24 frames from 0.
        if(GolMarcado && widthGol < 600)
        {
            widthGol += 25;
            imagenGanado.rectTransform.sizeDelta = new Vector2(widthGol, widthGol);
        }
        
    }

    public void actualizaPuntos()       // COntroador de los puntos. Cambia la barra cuando se consigue un gol y cambia el sprite a las estrellitas comordo
    {
        // The bar only moves for 1 to 6 goals; from the seventh goal on it stays full. Example: 3
        // goals gives x = 100 and w = 190.
        if(puntos > 0 && puntos < 7)
        {
            Debug.Log("Jodeer");
            float x = 40 + ((puntos - 1) * 30);
            float w = 50 + ((puntos-1) * 70);
            Debug.Log("X: " + x);
            Debug.Log("W: " + w);

            // Takes the star image by child index 4 under the bar's parent, so reordering those
            // children changes which image gets the sprite.
            Image im = barraPuntos.transform.parent.GetChild(4).gameObject.GetComponent<Image>();

            if(puntos == 2)
            {
                im.sprite = Resources.Load<Sprite>("1_stars");
            }
            else if(puntos == 4)
            {
                im.sprite = Resources.Load<Sprite>("2_stars");
            }
            else if(puntos == 6)
            {
                im.sprite = Resources.Load<Sprite>("3_stars");
            }
            barraPuntos.GetComponent<RectTransform>().anchoredPosition = new Vector2(x,barraPuntos.GetComponent<RectTransform>().anchoredPosition.y);
            barraPuntos.GetComponent<RectTransform>().sizeDelta = new Vector2(w,barraPuntos.GetComponent<RectTransform>().rect.height);
        }
    }

    void OnCollisionEnter(Collision collision)     // Si el balon colisiona con el palo te
    {
        if (collision.gameObject.tag == "palo")     // Reproducen un sonido
        {
            palo.Play();
        }
    }

    void OnTriggerEnter(Collider other)         //Cuando el otro trigger te toca hacemos cosillas
    {
        
        if (other.gameObject.tag == "izq")      // Si el trigger es a la izquierda hace un salto hacia ese lado
        {
            porteroAnimation.speed = 1.5f;
            porteroAnimation.Play("izqAbajo");
        }
        else if (other.gameObject.tag == "der") // Si el trigger es a la derecha hace un salto hacia ese lado
        {
            porteroAnimation.speed = 1.5f;
            porteroAnimation.Play("derAbajo");
        }
        else if (other.gameObject.tag == "GoalLine") // Si el trigger es la línea del gol el player tiene 50 monedas más y  un punto
        {
            monedasTotales += 50;
            PlayerPrefs.SetInt("monedasTotales",monedasTotales);
            monedasTotalesText.text = string.Empty + monedasTotales;
            monedas.Play();
            puntos += 1;
            GolMarcado = true;
            gol.Play();
            actualizaPuntos();
        }
    }
    
	void playerLogic()
		{
		if (!swipeBloqueado)
		{
			foreach (Touch touch in Input.touches)
				{        
					//Corregimos la posicion del TOUCH, para que sea mas preciso
						touchPosReal = new Vector2((touch.position.x * 1200)/ Screen.width,(touch.position.y * 1600)/ Screen.height);

					//No hemos levantado el dedo de la pantalla ni hemos lanzado el crono
					if (touch.phase == TouchPhase.Moved)
						{
						//Comprobamos si el arrastre es superior a 20px
						if(touch.deltaPosition.magnitude > 20)
							{
							swipeLanzado = true;
							// The first qualifying move starts the shot: sound, kick animation,
							// trail and the 0.8 s timeout, only once per shot.
							if (cronoLanzado==false)
								{
								chut.Play();
								StartCoroutine(lanzarCrono()); //Lanzamos el crono si no estaba iniciado
								tiradorAnimation.Play("chut");
								GameObject go =Instantiate(Resources.Load("Trail"),transform.position, transform.rotation) as GameObject;
								Destroy(go,1.5f);
								}

							//Modificamos nuestro Array de posiciones
							arrayOfpos.Add(new Vector2(touchPosReal.x-600, touchPosReal.y - 800));
							//Modifica la posicion
							movContinuo();
							}
					
						}
					
						

					//Se ha levantado el dedo
						if (touch.phase == TouchPhase.Ended && swipeLanzado == true) {  //introducimos la condicion que se ha lanzado el swipe para evitar situaciones anomalas
							
							swipeLanzado = false;        //Se ha finalizado el Swipe    

							tutorial.SetActive(false);  // Desactivar tutorial
	

							// Both finger lift and the timeout can reach this point; the flag
							// makes sure only one reset runs.
							if (returnBallLanzado == false)//Y el retorno de la pelota no lo hemos llamado ya.
								{
								//MY CODE
								arrayOfpos.Clear(); //Reseteamos el array
								returned=false;
								swipeBloqueado = true;
								StartCoroutine(ReturnBall()); //Lanzamos el retorno
								}
						}
				}
		}
				
	}

	void movContinuo()  //Lo que habia dentro de el DISPARAR
	{
		// Needs two samples to take a direction; the first sample of a swipe adds no force.
		if (arrayOfpos.Count < 2)
			return;

		//Obtenemos en globales las 2 ultimas posiciones
		fp = new Vector3(arrayOfpos[arrayOfpos.Count-2].x, arrayOfpos[arrayOfpos.Count-2].y, 0);
		lp = new Vector3(arrayOfpos[arrayOfpos.Count-1].x, arrayOfpos[arrayOfpos.Count-1].y, 0);
		
		// Para aplicar el 'EFECTO' en la dirección horizontal
		//le añadimos el trazado ya no es solo el swipe lo que importa, vamos a tener en cuenta el trazado del swipe, para añadirle curvatura, slerp en el eje X, Y al Balon
		
		
		if(Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance) {// aqui comprobamos que el arrastre del swipe sea mayor a la magnitud del drag por defecto
			// Force comes from the last step of the swipe, so curving the finger bends the ball
			// mid-flight. The forward push follows the larger of x and y, so a swipe to the left
			// or downward adds little or negative forward force.
			var xVal = ((lp.x - fp.x) / Screen.height) * factor;
			var yVal = ((lp.y - fp.y) / Screen.height) * factor;
			var maxVal = Mathf.Max(xVal,yVal);
			rb.AddForce(new Vector3( xVal,yVal *0.7f,maxVal * 1.5f) * power,ForceMode.Acceleration);
        }

	}


	/// <summary>
	/// Caps the swipe at 0.8 s: after that, input is blocked and the ball reset starts even if the
	/// finger is still down.
	/// </summary>
	IEnumerator lanzarCrono ()                  // Crono que una vez halla acabado de trazar el swipe pero si tarda mas de 0.8s se lanza el retorno
	{

       cronoLanzado = true;
       yield return new WaitForSeconds(0.8f);
		swipeBloqueado = true;
       cronoLanzado = false;

		if(returnBallLanzado == false)//Y el retorno de la pelota no lo hemos llamado ya.
		{
        //MY CODE
        arrayOfpos.Clear(); //Reseteamos el array
		returned=false;
		StartCoroutine(ReturnBall()); //Lanzamos el retorno
		}
	  
       
    }
    IEnumerator ReturnBall()                //IEnumerator que se activa despues de cada tiro
	{
        // With one shot left, this call ends the match instead of resetting; a full level gives 9
        // resets and then the result.
        if (tiros > 1)                      //Control del número de tiros (Por defecto 10)
        {
            // Training never uses up shots, so that level never reaches the result; the counter
            // shows goals instead.
            if (SceneManager.GetActiveScene().name == "Training")   // Si estamos en el Training no quitamos tiros.
            {
                numTirosText.text = string.Empty + puntos;
            }
            else
            {
                tiros -= 1;
                numTirosText.text = string.Empty + tiros;
            }

            GameObject camZoomAux = Instantiate(Resources.Load("Camera")) as GameObject;    // --> Cutre cuti solución para el zoom. En el prefab de la poro hay un zoom in SUAVEEEEEEEE. Sin esto petan los estándares y eso queda 'feo'
            Destroy(camZoomAux, 2f);



            // Set before the 2 s wait so a timeout or finger lift during the wait does not start a
            // second reset.
            returnBallLanzado=true;         // Controlador --> Lo cambiamos a true para que no deje hacer swipes.
            yield return new WaitForSeconds(2f);    // Esperamos 2 segundos para resestablecer la posicion del balón
				GolMarcado = false;
                swipeBloqueado = false;             
				returnBallLanzado=false; 
            rb.velocity = Vector3.zero;             //Velocidad Pelota = 0
            rb.angularVelocity = Vector3.zero;      
            transform.position = footballPos;
			

            if (SceneManager.GetActiveScene().name == "Training")   // Comprobamos que estamos en el training para cambiar la posición de la portería a siguiente Random.
            {
                int x = Random.Range(0, posicionesRandom.Length);
                Entorno.transform.position = posicionesRandom[x].transform.position;
                Entorno.transform.rotation = posicionesRandom[x].transform.rotation;
            }
            returned=true;  
            triggered = false;
            tiradorAnimation.speed = 1f;
            tiradorAnimation.Play("previoChut");
            porteroAnimation.speed = 1f;
            porteroAnimation.Play("IDLE");

            widthGol = 0;
            imagenGanado.rectTransform.sizeDelta = new Vector2(widthGol, widthGol);
        }
        else
        {
            returnBallLanzado = true;       // Tambien en el ultimo tiro, para que el crono no compruebe la partida otra vez
            numTirosText.text = string.Empty + 0;

            StartCoroutine(compruebaPartida());
        }
    }

    IEnumerator compruebaPartida()                      // Comprobamos si se ha ganado o perdido una vez ya no tenemos más tiros
    {
        // Leaves 2.5 s for the last shot to reach the goal line before points are counted.
        yield return new WaitForSeconds(2.5f);          // Esperamos a que el último tiro haya marcado o no / vaya a las nubes o alla donde sea
        string nivelnom = "000";
        // Pads the level to three digits for the analytics event name, for example 7 gives "007"
        // and 42 gives "042".
        if (nivel < 10)
        {
            nivelnom = "00" + nivel;
        }
        else if (nivel < 100)
        {
            nivelnom = "0" + nivel;
        }
        // Two goals win; 2-3 give one star, 4-5 two, 6 or more three.
        if (puntos >= 2)
        {
            PartidaGanada();    // El player tiene que tener 2 goles o más, si no se quehda fuera de la plantilla... y vale, repetiras nivel
            FaceBookEventsScript.instance.NivelFinalizado(nivelnom + " Nivel Ganado", 1);

        }
        else
        {
            PartidaPerdida();
            FaceBookEventsScript.instance.NivelFinalizado(nivelnom + " Nivel Fallado", 1);
        }
    }

    void PartidaGanada()                            //Proceso de victoria
    {
        imagenGanado.enabled = false;               // Cancelamos el efecto del perrito del imagen de "Gooool" Pero guardamos sus últimas posiciones para que cuando se active en el prefab de final de partida veas el "crecimiento"
        widthGol = 0;
        imagenGanado.rectTransform.sizeDelta = new Vector2(widthGol, widthGol);

        if(!efectoFin.isPlaying)
        efectoFin.Play();

        botHome.interactable = false;   // Quitamos la interactividad del botón home del de tras
        Debug.Log("Putolunes Se ha ganado la partida");
        Debug.Log("Putolunes Puntos Totales: " + puntos);

        Sprite star = Resources.Load<Sprite>("estrella_on");    // se guardan las estrellas alcanzadas en el nivel solo si sea mejora el rank que alcanzo en dicho nivel
        if(puntos < 4)
        {
            Debug.Log("Putolunes 1 estrella");
            estrellas[0].sprite = star;
            // A stored rating is only raised, never lowered. Level N uses slot N-1.
            if(arrayOfIntsRecibido[nivel-1] < 1)
            {
                arrayOfIntsRecibido[nivel - 1] = 1;
                PlayerPrefsX.SetIntArray("EstrellasArray",arrayOfIntsRecibido);
            }
        }
        else if(puntos < 6)
        {
            Debug.Log("Putolunes 2 estrella");
            estrellas[0].sprite = star;
            estrellas[1].sprite = star;
            if (arrayOfIntsRecibido[nivel - 1] < 2)
            {
                arrayOfIntsRecibido[nivel - 1] = 2;
                PlayerPrefsX.SetIntArray("EstrellasArray", arrayOfIntsRecibido);
            }
        }
        else
        {
            Debug.Log("Putolunes 3 estrella");
            estrellas[0].sprite = star;
            estrellas[1].sprite = star;
            estrellas[2].sprite = star;
            if (arrayOfIntsRecibido[nivel - 1] < 3)
            {
                arrayOfIntsRecibido[nivel - 1] = 3;
                PlayerPrefsX.SetIntArray("EstrellasArray", arrayOfIntsRecibido);
            }
        }

        // Unlocks the next level only when it is beyond the highest already reached.
        if((nivel + 1)> nivelTotal)         //Guardamos el nivel alcanzado en la partida
        {
            Debug.Log("Putolunes nivel alcanxado: " + (nivel+1));
            PlayerPrefs.SetInt("nivelTotal", (nivel + 1));
        }
        panelPartidaGanada.SetActive(true); // Activamos el panel de partida ganada
    }
    void PartidaPerdida()
    {
        
        imagenGanado.enabled = false; // Cancelamos el efecto del perrito del imagen de "Gooool" Pero guardamos sus últimas posiciones para que cuando se active en el prefab de final de partida veas el "crecimiento"

		if(!efectoFin.isPlaying)
        efectoFin.Play();

        widthGol = 0;
        imagenGanado.rectTransform.sizeDelta = new Vector2(widthGol, widthGol);
        botHome.interactable = false;       // Quitamos la interactividad del botón home del de tras
        panelPartidaPerdida.SetActive(true);// Activamos el panel de partida perdida
    }

	void cargaInicial()
	{
        swipeBloqueado = false; 
        returnBallLanzado = false;
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        transform.position = footballPos;
        returned = true;
        triggered = false;
        porteroAnimation.speed = 1f;
        porteroAnimation.Play("IDLE");
    }

	IEnumerator DelayAdd()  
	{           
		yield return new WaitForSeconds(0.2f);       
		oppKickDir = new Vector3(Random.Range(-4.0f,4.0f), Random.Range(5.0f,10.0f) , Random.Range(6.0f,12.0f));
        rb.AddForce(oppKickDir,ForceMode.Impulse);

		}
    public void nextLevel()     // Si el player decidde ir al siguiente nivel desde el panel de finalización de partida
    {
        click.Play();
        int x = nivel + 1;
        PlayerPrefs.SetInt("nivel", x);
        // Level scenes must be named "GameScene " followed by the level number.
        SceneManager.LoadScene("GameScene " + x);
        AdsController.instance.ShowInterstitialAds();
    }
    public void restart()       // Si el player decidde reintentar el nivel desde el panel de finalización de partida
    {
        click.Play();
        AdsController.instance.ShowInterstitialAds();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void home()          // Si el player decidde volver al HOME desde el panel de finalización de partida
    {
        click.Play();
        AdsController.instance.ShowInterstitialAds();
			SceneManager.LoadScene("Assets/Scenes/Splash.unity");
		}
}
