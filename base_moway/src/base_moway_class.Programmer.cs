namespace base_moway {
    public partial class base_moway_class {
        #region Variables

        // Ordenes al grabador: un byte de orden por paquete seguido de sus datos
        const byte PROBAR = 1, MONITOR = 2, BATERIA = 3, ESCRIBIR = 4, LEER = 5;
        // Palabras por paquete de grabacion o lectura
        const int PALABRAS_PAQUETE = 16;

        private byte[] paquete = new byte[64];
        private byte[] respuesta = new byte[64];
        #endregion

        #region Functions
        /// <summary>
        /// Sends one packet (the order, the robot address high byte first, the word count and, to
        /// write, the words low byte first) and reads the answer: the order, 1 when the robot
        /// answered, then the data. Addresses are PIC words: program 0-1FFF, configuration word
        /// 2007, EEPROM 2100-21FF.
        /// </summary>
        unsafe private bool transferir(byte orden, int dir, int n) {
            uint largo = 64;
            paquete[0] = orden;
            paquete[1] = (byte)(dir >> 8);
            paquete[2] = (byte)dir;
            paquete[3] = (byte)n;
            fixed (byte* p = paquete, r = respuesta) {
                SendPacket(p, orden == ESCRIBIR ? (uint)(4 + n * 2) : 4);
                ReceivePacket(r, &largo);
            }
            return largo > 1 && respuesta[0] == orden && respuesta[1] == 1;
        }
        private ushort palabraRecibida(int i) {
            return (ushort)(respuesta[2 + i * 2] | respuesta[3 + i * 2] << 8);
        }
        private int probarGrabador() {
            return transferir(PROBAR, 0, 0) ? 0 : 1;
        }
        private int Moway_monitor() {
            return transferir(MONITOR, 0, 0) ? 1 : 0;
        }
        private int Batt_check() {
            return transferir(BATERIA, 0, 0) ? respuesta[2] : 102;
        }
        private int grabarPic() {
            // lectorHex skips the configuration record (400E), so the word written back is the one
            // the robot's boot loader holds; verificacion requires it to be 0x3FB1 or 0x3FB5.
            if (!transferir(LEER, 0x2007, 1)) return 1;
            palabra[0] = palabraRecibida(0);
            for (int cont = 0; cont < WORDS_PROGRAM + BYTES_EEPROM; cont += PALABRAS_PAQUETE) {
                for (int i = 0; i < PALABRAS_PAQUETE; i++) {
                    int valor = cont + i < WORDS_PROGRAM ? programa[cont + i] : datos[cont + i - WORDS_PROGRAM];
                    paquete[4 + i * 2] = (byte)valor;
                    paquete[5 + i * 2] = (byte)(valor >> 8);
                }
                if (!transferir(ESCRIBIR, direccionPic(cont), PALABRAS_PAQUETE)) return 1;
            }
            paquete[4] = (byte)palabra[0];
            paquete[5] = (byte)(palabra[0] >> 8);
            return transferir(ESCRIBIR, 0x2007, 1) ? 0 : 1;
        }
        private int verificarPic() {
            programaAux = new ushort[WORDS_PROGRAM];
            datosAux = new byte[BYTES_EEPROM];
            palabraAux = new ushort[1];
            for (int cont = 0; cont < WORDS_PROGRAM + BYTES_EEPROM; cont += PALABRAS_PAQUETE) {
                if (!transferir(LEER, direccionPic(cont), PALABRAS_PAQUETE)) return 4;
                for (int i = 0; i < PALABRAS_PAQUETE; i++) {
                    if (cont + i < WORDS_PROGRAM) programaAux[cont + i] = palabraRecibida(i);
                    else datosAux[cont + i - WORDS_PROGRAM] = (byte)palabraRecibida(i);
                }
            }
            if (!transferir(LEER, 0x2007, 1)) return 4;
            palabraAux[0] = palabraRecibida(0);
            return verificacion();
        }
        private int direccionPic(int cont) {
            // programa fills words 0-1FFF and datos follows it, one byte per word from 2100
            return cont < WORDS_PROGRAM ? cont : cont - WORDS_PROGRAM + 0x2100;
        }
        #endregion
    }
}
