/*
 * Stands in for Microchip's mpusbapi.dll, the pipe library of the robot's USB programmer: the seven
 * _MPUSB* calls base_moway_class imports, answering as a programmer with a robot attached.
 * A packet is one command byte, the robot address (high byte first), a word count and the words
 * (low byte first); the reply, read by the next _MPUSBRead, is the command byte, 1 when the robot
 * answered, then the data. Addresses are PIC words: program 0-1FFF, configuration word 2007,
 * EEPROM 2100-21FF. MPUSB_UNPLUGGED set: no programmer. MPUSB_ROBOT_OFF set: the robot is off.
 */
#include <stdlib.h>

enum { PROBAR = 1, MONITOR, BATERIA, ESCRIBIR, LEER };

static unsigned short memoria[0x2200] = { [0x2007] = 0x3FB1 };
static unsigned char respuesta[64];
static unsigned int largo;

unsigned int _MPUSBGetDLLVersion(void) { return 0x01000000; }

unsigned int _MPUSBGetDeviceCount(const char *vidPid) { return getenv("MPUSB_UNPLUGGED") ? 0 : 1; }

void *_MPUSBOpen(unsigned int instance, const char *vidPid, const char *ep, unsigned int dir, unsigned int reserved)
{
	return getenv("MPUSB_UNPLUGGED") ? (void *)-1 : (void *)(size_t)(dir + 1);
}

int _MPUSBClose(void *handle) { return 1; }

unsigned int _MPUSBWrite(void *handle, unsigned char *datos, unsigned int n, unsigned int *enviados, unsigned int ms)
{
	unsigned int dir = datos[1] << 8 | datos[2], i;
	respuesta[0] = datos[0];
	respuesta[1] = datos[0] == PROBAR || !getenv("MPUSB_ROBOT_OFF");
	respuesta[2] = 80; /* battery level */
	largo = datos[0] == BATERIA ? 3 : 2;
	for (i = 0; respuesta[1] && i < datos[3] && dir + i < 0x2200; i++)
		if (datos[0] == ESCRIBIR)
			memoria[dir + i] = datos[4 + i * 2] | datos[5 + i * 2] << 8;
		else if (datos[0] == LEER) {
			respuesta[largo++] = memoria[dir + i];
			respuesta[largo++] = memoria[dir + i] >> 8;
		}
	*enviados = n;
	return 1;
}

unsigned int _MPUSBRead(void *handle, unsigned char *datos, unsigned int n, unsigned int *recibidos, unsigned int ms)
{
	unsigned int i;
	for (i = 0; i < largo && i < n; i++)
		datos[i] = respuesta[i];
	*recibidos = i;
	largo = 0;
	return 1;
}

unsigned int _MPUSBReadInt(void *handle, unsigned char *datos, unsigned int n, unsigned int *recibidos, unsigned int ms)
{
	return _MPUSBRead(handle, datos, n, recibidos, ms);
}
