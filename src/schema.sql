-- Tables of the poker database. Columns stand in the order HistoryForm reads them by position.
CREATE TABLE IF NOT EXISTS clients (
	cid INT NOT NULL PRIMARY KEY,
	name VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS banktrans (
	bid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	type INT NOT NULL,
	datestamp DATE NOT NULL,
	transvalue DOUBLE NOT NULL,
	rate DOUBLE NOT NULL,
	client INT NOT NULL
);

CREATE TABLE IF NOT EXISTS gametrans (
	gid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	type INT NOT NULL,
	client INT NOT NULL,
	chipvalue DOUBLE NOT NULL,
	endvalue DOUBLE NOT NULL,
	datestamp DATE NOT NULL,
	numtables INT NOT NULL,
	tablesize INT NULL,
	smallblind DOUBLE NOT NULL,
	bigblind DOUBLE NOT NULL,
	gamelimit INT NOT NULL,
	timestart TIME NOT NULL,
	timestop TIME NOT NULL,
	comment TEXT NOT NULL
);
